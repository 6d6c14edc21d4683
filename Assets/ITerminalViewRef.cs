/*
 * Transforms that hold the terminal's debug text and its type entries.
 */
using UnityEngine;

public interface ITerminalViewRef {
    Transform DebugTextContainer { get; }
    Transform TypeContainer { get; }
}
