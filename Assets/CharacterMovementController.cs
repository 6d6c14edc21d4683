/*
 * Turns stick and button values into model state: the left stick sets movement input and the right
 * stick sets look input. Jump and dash use a 0.1 press threshold with release tracking, so holding
 * a button fires only once. A dash runs as a coroutine task that raises SpeedAcc to the dash
 * maximum and cuts it by 20% each frame back to the start speed.
 */
using System.Collections;
using UnityEngine;

internal class CharacterMovementController : ICharacterMovement
{
    private Task _dashTask;
    private readonly ICharacterModel _model;
    private bool _dashReleased = true;

    public CharacterMovementController(ICharacterModel model)
    {
        _model = model;
    }

    public void LeftAxisInput(Vector2 value)
    {
        _model.MoveInput = ((Vector3.right * value.x) + (Vector3.forward * value.y));
        // SetMoveInput recomputes Moving from this value when movement is allowed.
        _model.SetMoveInput(_model.MoveInput);
    }

    public void RightAxisInput(Vector2 value)
    {
        _model.LookInput = ((Vector3.right * value.x) + (Vector3.forward * value.y));
    }

    public void JumpInput(float value)
    {
        if (value > 0.1f)
        {
            if (_model.JumpAllowed)
            {
                _model.JumpRequested = true;
            }
        }
        else
        {
            // Releasing re-arms the jump; CharacterMovementView clears JumpAllowed when it
            // consumes a request, so holding the button jumps once.
            _model.JumpAllowed = true;
        }
    }

    public void DashInput(float value)
    {
        if (value > 0.1f)
        {
            // A dash needs the button released since the last dash, no dash already running, and
            // the character grounded.
            if (!_model.DashActive && _dashReleased && _model.IsGrounded)
            {
                _dashTask = new Task(DoDash(), true);
            }
        }
        else
        {
            _dashReleased = true;
        }
    }

    private IEnumerator DoDash()
    {
        _model.DashActive = true;
        _model.SpeedAcc = _model.DashMaxSpeed;
        _dashReleased = false;
        while (_model.SpeedAcc > _model.DashStartSpeed)
        {
            yield return null;

            // With the human values 25.5 falls to 20.4, then 16.3, and so on, dropping below 0.85
            // after 16 frames.
            _model.SpeedAcc *= 0.8f;
        }

        // Clamps the overshoot from the last multiplication back to exactly the start speed.
        if (_model.SpeedAcc < _model.DashStartSpeed)
        {
            _model.SpeedAcc = _model.DashStartSpeed;
        }

        _model.DashActive = false;
    }
}
