using UniRx;

/// <summary>
/// The terminal's view model, bound by the dev console.
/// </summary>
public class TerminalViewModel : ITerminalViewModelEvents
{
    private readonly ISubject<DebugType> _whenTypeToggled = new Subject<DebugType>();

    public IObservable<DebugType> WhenTypeToggled { get { return _whenTypeToggled; } }
}
