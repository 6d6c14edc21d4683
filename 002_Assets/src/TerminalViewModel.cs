using UniRx;

/// <summary>
/// The terminal's view model, bound by the dev console; its type toggles call ToggleType.
/// </summary>
public class TerminalViewModel : ITerminalViewModelEvents
{
    private readonly ISubject<DebugType> _whenTypeToggled = new Subject<DebugType>();

    public IObservable<DebugType> WhenTypeToggled { get { return _whenTypeToggled; } }

    public void ToggleType(DebugType type)
    {
        _whenTypeToggled.OnNext(type);
    }
}
