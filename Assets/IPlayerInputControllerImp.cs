/*
 * Adds and removes IControlsInputReceiver instances on top of a player input controller.
 */
using UnityEngine;

public interface IPlayerInputControllerImp 
    : IPlayerInputController
{
    void AddReceiver(IControlsInputReceiver value);

    void RemoveReceiver(IControlsInputReceiver value);
}
