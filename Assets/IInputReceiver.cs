/*
 * Accepts one float input value for each call to ReceiveInput.
 */
using UnityEngine;

public interface IInputReceiver 
{
    void ReceiveInput(float value);
}
