/*
 * Logs every received input value to the console; subclasses may override ReceiveInput to act on
 * it.
 */
using UnityEngine;

public class InputReceiverMB : MonoBehaviour, IInputReceiver
{
	public virtual void ReceiveInput(float value)
	{
		Debug.Log("Input "+value);
	}
}
