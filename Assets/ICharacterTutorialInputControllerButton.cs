/*
 * Tracks one button tutorial prompt that takes float input, shows with a timer and publishes
 * updates to whether it is shown.
 */
using UnityEngine;
using UniRx;

public interface ICharacterTutorialInputControllerButton{
	IObservable<bool> WhenShowUpdate { get; }
	bool Active { get; }

	void Input (float value);
	void Show(float timer);
}
