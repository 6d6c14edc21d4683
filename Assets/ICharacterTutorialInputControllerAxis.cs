/*
 * Tracks one axis tutorial prompt. It takes Vector2 input and a delta time, publishes changes to
 * whether it is shown, and can reset that state.
 */
using UnityEngine;
using UniRx;

public interface ICharacterTutorialInputControllerAxis{
	IObservable<bool> WhenShow { get; }
	bool Active { get; }

	void HandleUpdate (float deltaTime);
	void Input (Vector2 value);
	void ResetShow ();
}
