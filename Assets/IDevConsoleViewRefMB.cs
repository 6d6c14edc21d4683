/*
 * Holds the developer console's view parts: settings and terminal binding contexts, the terminal
 * and player-device debug views, and an array of visibility objects. It also has a call to
 * reparent the console.
 */
using UnityEngine;
using Foundation.Databinding.View;
using Assets.Components.System.Console.PlayersDeviceDebug;

public interface IDevConsoleViewRefMB {
	BindingContext SettingsBinding { get; }
	BindingContext TerminalBinding { get; }
	ITerminalViewRef TerminalViewRef { get; }
	IPlayerDeviceDebugView PlayersViewRef { get; }
	GameObject[] VisibilityObjects { get; }

	void SetParent (Transform parent);
}
