using System;
using UnityEngine;

/// <summary>
/// A stick: its direction and its click are handed to whichever receivers are set; either
/// receiver may be null.
/// </summary>
public class AxisInput
{
    private Action<Vector2> _axisReceiver;
    private Action<float> _actionReceiver;

    public void SetReceiver(Action<Vector2> axis, Action<float> action)
    {
        _axisReceiver = axis;
        _actionReceiver = action;
    }

    public void SetAxis(Vector2 value)
    {
        if (_axisReceiver != null)
            _axisReceiver(value);
    }

    public void SetAction(float value)
    {
        if (_actionReceiver != null)
            _actionReceiver(value);
    }
}
