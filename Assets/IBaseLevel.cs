/*
 * Declares the contract for a level that is also a menu location. It has streams for completion,
 * start and loading, read-only properties that describe the level, lifecycle methods, and handlers
 * for controller input.
 */
using UnityEngine;
using System.Collections;
using UniRx;

public interface IBaseLevel : IMenuLocation{
	/// <summary>
	/// WhenComplete and WhenLoaded emit the level itself, so a subscriber can tell which level
	/// fired; WhenLevelStart carries only a UniRx Unit.
	/// </summary>
	IObservable<IBaseLevel> WhenComplete{ get; }
	IObservable<Unit> WhenLevelStart { get; }
	IObservable<IBaseLevel> WhenLoaded { get; }

	SwordyLevels Name{get;}
	float LevelProgress { get; }
	GameModes GameMode{get;}
	Transform OverviewCameraLocation{get;}
	bool CharacterDamageEnabled{get;}
	bool RequestsPlayerInput{get;}


	/// <summary>
	/// LoadLevel returns an IEnumerator, so it can run as a Unity coroutine that a caller yields
	/// on.
	/// </summary>
	IEnumerator LoadLevel ();
	void StartLevel();
	void BeginEndingLevel ();
	void EndLevelFinal ();
	void UnloadLevel();
	void StartMatch();
	void ForceEndMatch ();

	void HandleDropInput(CharacterArm side, float value);
	void HandleActionOne (float value);
	void HandleActionTwo (float value);
	void HandleActionThree (float value);
	void HandleActionFour (float value);
	void HandleLowerAxisInput (Vector2 value);
}
