using System;

/// <summary>
/// One hand's pair of inputs: the grab (bumper) and the action (trigger). Either receiver may be
/// null.
/// </summary>
public class TriggerInput
{
    private Action<float> _grabReceiver;
    private Action<float> _actionReceiver;

    public void SetReceiver(Action<float> grab, Action<float> action)
    {
        _grabReceiver = grab;
        _actionReceiver = action;
    }

    public void SetGrab(float value)
    {
        if (_grabReceiver != null)
            _grabReceiver(value);
    }

    public void SetAction(float value)
    {
        if (_actionReceiver != null)
            _actionReceiver(value);
    }
}
