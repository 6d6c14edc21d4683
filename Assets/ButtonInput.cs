using System;

/// <summary>
/// A button whose analog value goes to the receiver, if one is set.
/// </summary>
public class ButtonInput
{
    private Action<float> _receiver;

    public void SetReceiver(Action<float> receiver)
    {
        _receiver = receiver;
    }

    public void SetAction(float value)
    {
        if (_receiver != null)
            _receiver(value);
    }
}
