/*
 * Pages and modes of the system menu, from settings to quit.
 */
using UnityEngine;

internal enum SystemMenuModes {
    Settings,
    Resolutions,
    HowToPlay,
    HelpSwordy,
    Credits,
    Quit,
    KeepSettings
}
