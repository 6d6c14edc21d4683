/*
 * Interface for one 2D axis value plus per-arm action and grab values.
 */
using UnityEngine;

public interface IActionReceiverItem
{
    void AxisInput(Vector2 value);
    void ActionInput(CharacterArm side, float value);
    void GrabInput(CharacterArm side, float value);
}
