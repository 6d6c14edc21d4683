/*
 * Switches the camera between modes and blends between them. SetMode exits the current mode and
 * keeps it as both the blend source and the previous mode, then enters the new mode and restarts
 * an eased timer that drives _transition from 0 to 1. HandleUpdate is called per frame. It updates
 * both modes and places the camera between their targets by _transition, or straight at the
 * current target once the blend has finished and _transitionMode is cleared.
 */
using System.Collections;
using UnityEngine;

public interface ICameraModeManager
{
	void HandleUpdate();
	void Overview(Transform cameraTargetLocation);
	void Standard();
	void Menu(Transform cameraTargetLocation, float transitionTimeOverride = -1);
	void GoToPreviousMode();
}

public interface ICameraMode
{
	string Name { get; }
	Transform CameraTarget { get; }
	float DefaultTransitionInTime { get; }
	
	void HandleUpdate();
	void HandleEnter(float transitionTime);
	void HandleExit();
}

public interface IMenuCameraMode
{
	void SetCameraLocation(Transform location);
}

class CameraModeManager : ICameraModeManager
{
	readonly ICameraController _camera;
	readonly IPointOfInterestController _poi;
	readonly IMenuCameraMode _overview;
	readonly ICameraMode _standard;
	readonly IMenuCameraMode _menu;
	readonly Easing _ease = new Easing();
	ICameraMode _currentMode;
	ICameraMode _transitionMode;
	ICameraMode _prevMode;
	/// <summary>
	/// The eased blend fraction, where 0 means the old mode's target and 1 means the new mode's
	/// target.
	/// </summary>
	float _transition;
	Task _transitionTask;

	public CameraModeManager(ICameraController camera, 
		IPointOfInterestController poiController,
		IMenuCameraMode overview, 
		ICameraMode standard,
		IMenuCameraMode menu)
	{
		_camera = camera;
		_poi = poiController;
		_overview = overview;
		_standard = standard;
		_menu = menu;
	}

	public void HandleUpdate()
	{
		if (_currentMode != null)
			_currentMode.HandleUpdate();

		if (_transitionMode != null)
			_transitionMode.HandleUpdate();
		
		// A _transition of 0.5 puts the camera halfway in position and rotation between the
		// outgoing and incoming targets.
		if (_transitionMode != null && _currentMode != null)
		{
			_camera.SetLocation(
				Vector3.Lerp(_transitionMode.CameraTarget.position, _currentMode.CameraTarget.position, _transition),
				Quaternion.Lerp(_transitionMode.CameraTarget.rotation, _currentMode.CameraTarget.rotation, _transition));
		}
		else if (_currentMode != null)
		{
			_camera.SetLocation(_currentMode.CameraTarget.position, _currentMode.CameraTarget.rotation);
		}
	}

	public void Overview(Transform cameraTargetLocation)
	{
		_overview.SetCameraLocation(cameraTargetLocation);
		// The cast needs the overview object to also implement ICameraMode, or it throws
		// InvalidCastException. The same holds for the menu object.
		SetMode((ICameraMode)_overview);
	}

	public void Standard()
	{
		SetMode(_standard);
	}

	public void Menu(Transform cameraTargetLocation, float transitionTimeOverride = -1)
	{
		_menu.SetCameraLocation(cameraTargetLocation);
		SetMode((ICameraMode)_menu, transitionTimeOverride);
	}

	public void GoToPreviousMode()
	{
		// SetMode stores the leaving mode as previous, so two calls in a row swap back and forth
		// between the same two modes. Each swap uses the default transition time.
		if (_prevMode != null)
			SetMode(_prevMode);
	}

	void SetMode(ICameraMode newMode, float transitionTimeOverride = -1)
	{
		if (_currentMode != null)
		{
			_currentMode.HandleExit();
			_transitionMode = _currentMode;
			_prevMode = _currentMode;
		}
		
		_transition = 0;
		_currentMode = newMode;

		// -1 is the sentinel for "no override", which makes the mode's default time apply.
		if (transitionTimeOverride == -1)
			transitionTimeOverride = _currentMode.DefaultTransitionInTime;

		_currentMode.HandleEnter(transitionTimeOverride);

		// Stopping the old routine keeps two routines from writing _transition at once.
		if (_transitionTask != null)
		{
			_transitionTask.Stop();
			_transitionTask = null;
		}
		
		_transitionTask = new Task(TransitionRoutine(transitionTimeOverride == -1 ? _currentMode.DefaultTransitionInTime : transitionTimeOverride));
	}

	IEnumerator TransitionRoutine(float totalTime)
	{
		// Real time is used, so blends run at the same speed whatever the timeScale. A totalTime
		// of 0 skips the loop and ends the blend at once, as with static mode.
		float startTime = Time.realtimeSinceStartup;
		float rawPerc = 0;
		float elapsedTime = 0;

		while (elapsedTime < totalTime)
		{
			// The fraction uses the elapsed time from the previous frame, so the first frame
			// always blends at 0.
			rawPerc = elapsedTime / totalTime;
			_transition = _ease.EaseInOut(rawPerc, EaseType.Cubic) ;

			elapsedTime = Time.realtimeSinceStartup - startTime;
			yield return null;
		}

		_transition = 1;
		_transitionMode = null;
	}
}
