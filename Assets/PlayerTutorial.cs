/*
 * Drives one player's on-screen control hints. Controllers for the left stick, right stick and
 * bumper report visibility through observables; this class stores those flags and forwards them to
 * the view while active. A fourth controller, built from the given model, handles the trigger. The
 * constructor routes the control inputs to these controllers, and the arrow and action buttons
 * feed a decaying counter. HandleUpdate must run every frame, and item set, release, touch and
 * exit events decide when the bumper hint may appear.
 */
using System.Collections;
using UniRx;
using UnityEngine;

internal class PlayerTutorial : IPlayerTutorial
{
    /// <summary>
    /// Both in seconds; the first is passed to _bumper.Show, and the second is both the pickup-hint
    /// delay and the minimum time since the last pickup.
    /// </summary>
    private const float TimerToShowBumper = 2.0f;
    private const float PickupItemTimeGrace = 2.0f;
    
    private const float RandomButtonDecay = 10.0f;
    private const float RandomButtonTriggerValue = 1.0f;

    private readonly ICharacterTutorialView _view;
    private readonly ICharacterTutorialInputControllerAxis _leftStick;
    private readonly ICharacterTutorialInputControllerAxis _rightStick;
    private readonly ICharacterTutorialInputControllerButton _bumper;
    private readonly ICharacterTutorialInputControllerButton _trigger;

    private bool _leftStickShowing;
    private bool _rightStickShowing;
    private bool _bumperShowing;

    private IUsableItemController _curItem;
    private bool _dropUsed;
    private int _pickupUsedCount;
    /// <summary>
    /// After two pickups the delayed bumper check is no longer scheduled or passed.
    /// </summary>
    private int _pickupUsedCountRequired = 2;
    private float _lastItemPickupTime;

    private bool _active;

    private readonly System.Collections.Generic.List<System.IDisposable> _subs = new System.Collections.Generic.List<System.IDisposable>();

    public PlayerTutorial(ICharacterTutorialModel model, ICharacterTutorialView view, IControlsInputReceiver input)
    {
        _view = view;

        _leftStick = new CharacterTutorialInputControllerAxis(new LeftStickCharacterTutorialModel());
        _subs.Add(_leftStick.WhenShow.Subscribe(LeftStickShow));
        _rightStick = new CharacterTutorialInputControllerAxis(new RightStickCharacterTutorialModel());
        _subs.Add(_rightStick.WhenShow.Subscribe(RightStickShow));
        _bumper = new CharacterTutorialInputControllerButton(new BumperCharacterTutorialModel());
        _subs.Add(_bumper.WhenShowUpdate.Subscribe(BumperShow));
        _trigger = new CharacterTutorialInputControllerButton(model);

        Input = input;

        // The stick axes go to the two stick controllers through the first slot; Left and Right go
        // to TriggerAction through the second.
        Input.Lower.SetReceiver(_leftStick.Input, null);
        Input.Upper.SetReceiver(_rightStick.Input, null);

        Input.Left.SetReceiver(null, TriggerAction);
        Input.Right.SetReceiver(null, TriggerAction);

        // All eight arrow and action buttons add into the same counter.
        Input.ArrowLeft.SetReceiver(RandomButtons);
        Input.ArrowRight.SetReceiver(RandomButtons);
        Input.ArrowUp.SetReceiver(RandomButtons);
        Input.ArrowDown.SetReceiver(RandomButtons);
        Input.ActionOne.SetReceiver(RandomButtons);
        Input.ActionTwo.SetReceiver(RandomButtons);
        Input.ActionThree.SetReceiver(RandomButtons);
        Input.ActionFour.SetReceiver(RandomButtons);
    }

    public IControlsInputReceiver Input { get; private set; }

    /// <summary>
    /// Counts only while an item is held and before any item has been dropped.
    /// </summary>
    private void RandomButtons(float value)
    {
        if (!_dropUsed && _curItem != null)
            _randomButtonTotal += value;
    }

    private float _randomButtonTotal = 0.0f;
    public void HandleUpdate()
    {
        // Each stick hint advances only while neither of the other hints is showing; the right
        // stick also needs a held item.
        if (_leftStick.Active && !_rightStickShowing && !_bumperShowing)
            _leftStick.HandleUpdate(Time.deltaTime);

        if (_rightStick.Active && !_leftStickShowing && !_bumperShowing && _curItem != null)
            _rightStick.HandleUpdate(Time.deltaTime);

        // Under the TouchPickup scheme, mashing other buttons while holding an item shows the bumper hint.
        // A total above 1.0 is required, so one press of 1.0 is not enough. The total then drains
        // at 10 per second. At 60 fps one frame removes about 0.17, so a second press within
        // roughly 0.1 s pushes it over.
        if (Locator.GlobalSettings.PickupScheme == PickupScheme.TouchPickup)
        {
            if (_bumper.Active && !_dropUsed && _randomButtonTotal > 0)
            {
                if (_randomButtonTotal > RandomButtonTriggerValue && _curItem != null)
                {
                    _bumper.Show(TimerToShowBumper);
                    _randomButtonTotal = 0.0f;
                }

                // Decay can take the total below zero; the next frame then fails the
                // greater-than-zero test and the else branch resets it to 0.
                _randomButtonTotal -= RandomButtonDecay * Time.deltaTime;
            }
            else
            {
                _randomButtonTotal = 0.0f;
            }
        }
    }

    /// <summary>
    /// The view's HandleDeath runs even when the tutorial is inactive; only the hint hiding depends
    /// on _active.
    /// </summary>
    public void Hide()
    {
        if (_active)
        {
            _view.UpdateVisible(TutorialInputType.LeftStick, false);
            _view.UpdateVisible(TutorialInputType.RightStick, false);
            _view.UpdateVisible(TutorialInputType.Bumper, false);
            _view.UpdateVisible(TutorialInputType.Trigger, false);
        }

        _view.HandleDeath();
    }

    public void HandleItemSet(IUsableItemController value)
    {
        _curItem = value;
        _pickupUsedCount++;
        _lastItemPickupTime = Time.time;
    }

    /// <summary>
    /// A release sets _dropUsed for good, which stops button counting and the mash hint, and sends
    /// 1.0 to the bumper controller.
    /// </summary>
    public void HandleItemReleased(IUsableItemController value)
    {
        _curItem = null;
        _dropUsed = true;

        _bumper.Input(RandomButtonTriggerValue);
    }

    private Task _pickupBumperShowTask;
    private int _accessibleItemsTracked;
    /// <summary>
    /// This applies only to non-TouchPickup schemes. _accessibleItemsTracked counts items currently in
    /// reach. At most one delayed bumper check is pending at a time.
    /// </summary>
    public void HandleItemTouched(IUsableItemController value)
    {
        if (Locator.GlobalSettings.PickupScheme != PickupScheme.TouchPickup)
        {
            _accessibleItemsTracked++;

            // Schedules only while active, the bumper is active, fewer than two pickups have
            // happened and no check is already pending.
            if (_active && _pickupUsedCount < _pickupUsedCountRequired && _bumper.Active && _pickupBumperShowTask == null)
                _pickupBumperShowTask = new Task(DelayPickupBumperShowRoutine(), true);
        }
    }

    public void HandleItemExited(IUsableItemController value)
    {
        // Each exit undoes one touch; the count is not clamped.
        if (Locator.GlobalSettings.PickupScheme != PickupScheme.TouchPickup)
            _accessibleItemsTracked--;
    }

    /// <summary>
    /// Example: a pickup at t=10 and a touch at t=10.5 give a check at 12.5, which passes because
    /// 12.5 &gt; 12, provided an item is still in reach and no other hint shows. Clearing the task
    /// at the end lets the next touch schedule again.
    /// </summary>
    private IEnumerator DelayPickupBumperShowRoutine()
    {
        yield return new WaitForSeconds(PickupItemTimeGrace);

        if (!_bumperShowing && !_leftStickShowing && !_rightStickShowing && _pickupUsedCount < _pickupUsedCountRequired && _accessibleItemsTracked > 0
            && Time.time > _lastItemPickupTime + PickupItemTimeGrace)
            _bumper.Show(TimerToShowBumper);
        _pickupBumperShowTask = null;
    }

    public void SetWorldTarget(Transform value)
    {
        if (_active)
        {
            // A new target also resets both stick hints, so they can show again for it.
            _view.SetWorldTarget(value);
            _leftStick.ResetShow();
            _rightStick.ResetShow();
        }
    }

        
    public void SetActive(bool value)
    {
        _active = value;

        // Turning off hides all four hint types; turning back on shows nothing until the next show
        // event.
        if (!value)
        {
            _view.UpdateVisible(TutorialInputType.LeftStick, false);
            _view.UpdateVisible(TutorialInputType.RightStick, false);
            _view.UpdateVisible(TutorialInputType.Bumper, false);
            _view.UpdateVisible(TutorialInputType.Trigger, false);
        }
    }

    public void Remove()
    {
        Hide();
        // Hides at once and fully destroys three seconds later; the task is not kept, so it cannot
        // be stopped.
        Task task = new Task(DestroyDelayed(3.0f), true);
    }

    public void DestroyImmediately()
    {
        // Disposes the three show subscriptions from the constructor, then destroys the view.
        for (var i = 0; i < _subs.Count; i++)
            _subs[i].Dispose();
        _subs.Clear();

        _view.Destroy();
    }

    public void SetColor(Color value)
    {
        _view.SetColor(value);
    }

    public void HideImmediately()
    {
    }

    private void BumperShow(bool value)
    {
        _bumperShowing = value;
        if (_active)
            _view.UpdateVisible(TutorialInputType.Bumper, _bumperShowing);
    }

    private void RightStickShow(bool value)
    {
        _rightStickShowing = value;
        if (_active)
            _view.UpdateVisible(TutorialInputType.RightStick, _rightStickShowing);
    }

    private void LeftStickShow(bool value)
    {
        _leftStickShowing = value;
        if (_active)
            _view.UpdateVisible(TutorialInputType.LeftStick, _leftStickShowing);
    }

    private IEnumerator DestroyDelayed(float time)
    {
        yield return new WaitForSeconds(time);
        DestroyImmediately();
    }

    private void TriggerAction(float value)
    {
        // The trigger controller receives the raw input value from Left or Right.
        _trigger.Input(value);
    }
}
