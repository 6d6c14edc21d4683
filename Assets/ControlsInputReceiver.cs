/*
 * Groups the slots for every stick, trigger, button and pad of one controller, each created once
 * in the constructor. Values set on a slot go straight to that slot's receiver and are not stored
 * here. Use actions do not go through any slot and are raised separately through WhenUseAction.
 */
using UniRx;

/// <summary>
/// One controllable thing's inputs (a character, a soul or a tutorial). The device side calls the
/// Set methods; the owner picks up the values through SetReceiver.
/// </summary>
public class ControlsInputReceiver : IControlsInputReceiver
{
    /// <summary>
    /// A plain UniRx Subject, so subscribers get only the use actions raised after they subscribe;
    /// nothing is replayed.
    /// </summary>
    private readonly ISubject<Unit> _whenUseAction = new Subject<Unit>();

    /// <summary>
    /// Every slot exists from construction, so a receiver can be set on any of them at once. The
    /// setters are private, so the same slot objects stay in place, and a receiver set on one holds
    /// until it is replaced.
    /// </summary>
    public ControlsInputReceiver()
    {
        Lower = new AxisInput();
        Upper = new AxisInput();
        Right = new TriggerInput();
        Left = new TriggerInput();
        ActionOne = new ButtonInput();
        ActionTwo = new ButtonInput();
        ActionThree = new ButtonInput();
        ActionFour = new ButtonInput();
        PadUp = new ButtonInput();
        PadDown = new ButtonInput();
        PadLeft = new ButtonInput();
        PadRight = new ButtonInput();
        Status = new InputStatus();
        Start = new ButtonInput();
        Back = new ButtonInput();
        ArrowLeft = new ButtonInput();
        ArrowRight = new ButtonInput();
        ArrowUp = new ButtonInput();
        ArrowDown = new ButtonInput();
    }

    public IObservable<Unit> WhenUseAction { get { return _whenUseAction; } }

    /// <summary>
    /// Goes to every subscriber of WhenUseAction rather than to the single receiver a slot would
    /// allow.
    /// </summary>
    public void OnUseAction()
    {
        _whenUseAction.OnNext(Unit.Default);
    }

    public AxisInput Lower { get; private set; }
    public AxisInput Upper { get; private set; }
    public TriggerInput Right { get; private set; }
    public TriggerInput Left { get; private set; }
    public ButtonInput ActionOne { get; private set; }
    public ButtonInput ActionTwo { get; private set; }
    public ButtonInput ActionThree { get; private set; }
    public ButtonInput ActionFour { get; private set; }
    public ButtonInput PadUp { get; private set; }
    public ButtonInput PadDown { get; private set; }
    public ButtonInput PadLeft { get; private set; }
    public ButtonInput PadRight { get; private set; }
    public InputStatus Status { get; private set; }
    public ButtonInput Start { get; private set; }
    public ButtonInput Back { get; private set; }
    public ButtonInput ArrowLeft { get; private set; }
    public ButtonInput ArrowRight { get; private set; }
    public ButtonInput ArrowUp { get; private set; }
    public ButtonInput ArrowDown { get; private set; }
}
