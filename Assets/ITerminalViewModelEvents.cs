/*
 * Streams the debug type each time one is toggled.
 */
using UniRx;

public interface ITerminalViewModelEvents {
    IObservable<DebugType> WhenTypeToggled { get; }
}
