/*
 * Defines three camera modes. Each one owns a target Transform under GameManager that the mode
 * manager reads to place the camera. Menu mode looks straight down, eases the field of view to 33
 * on entry and back to standard on exit, and turns vignetting off and on. Static mode copies a
 * given transform and has no transition. ZoomToFit mode moves its target every frame so that all
 * points of interest fit in view, and eases the field of view to 50 on entry.
 */
using System.Collections;
using UnityEngine;

class MenuCameraMode : ICameraMode, IMenuCameraMode
{
	const float TargetFov = 33f;

	readonly ICameraController _camera;
	TaskManager.TaskState _fovTransition;
	readonly Easing _ease;
	Transform _camLocation;

	public MenuCameraMode(ICameraController camera)
	{
		_ease = new Easing();
		_camera = camera;
		CameraTarget = new GameObject("MenuCameraModeTarget").transform;
		CameraTarget.parent = GameManager.Instance.transform;
		// A 90 degree pitch points the camera straight down, and SetCameraLocation never changes
		// this rotation.
		CameraTarget.rotation = Quaternion.Euler(90, 0, 0);
	}

	public string Name { get { return "Menu"; } }
	public float DefaultTransitionInTime { get { return 1; } }

	public Transform CameraTarget { get; private set; }

	public void HandleUpdate()
	{}

	public void HandleEnter(float transitionTime)
	{
		DoFovTransition(TargetFov, transitionTime);
		_camera.VignettingSet(false);
	}

	public void HandleExit()
	{
		// Exit always takes the default 1 second, whatever time was used on entry.
		DoFovTransition(_camera.StandardFov, DefaultTransitionInTime);
		_camera.VignettingSet(true);
	}

	public void SetCameraLocation(Transform location)
	{
		_camLocation = location;
        // Only the position is taken, and the location's rotation is ignored.
        CameraTarget.position = _camLocation.position;
    }

	void DoFovTransition(float targetFov, float transitionInTime)
	{
		// Stopping the running FOV task keeps an enter and an exit from both driving the field of
		// view.
		if (_fovTransition != null)
		{
			_fovTransition.Stop();
			_fovTransition = null;
		}
		_fovTransition = TaskManager.CreateTask(TransitionFovRoutine(transitionInTime, targetFov));
		_fovTransition.Start();
	}

	IEnumerator TransitionFovRoutine(float totalTime, float targetFov)
	{
		float startTime = Time.realtimeSinceStartup;
		float rawPerc = 0;
		float easedPerc = 0;
		float elapsedTime = 0;

		while (elapsedTime < totalTime)
		{
			rawPerc = elapsedTime / totalTime;
			easedPerc = _ease.EaseInOut(rawPerc, EaseType.Cubic);
			// Each frame lerps from the current FOV, not from a fixed start, so the eased fraction
			// compounds and most of the change happens early. The SetFov after the loop lands it
			// exactly on the target.
			_camera.SetFov(Mathf.Lerp(_camera.Fov, targetFov, easedPerc));

			elapsedTime = Time.realtimeSinceStartup - startTime;
			yield return null;
		}
		_camera.SetFov(targetFov);

		// The stored location is re-applied when the routine ends, and exit runs this too.
		// SetCameraLocation must have been called before this point.
		CameraTarget.position = _camLocation.position;
	}
}

class StaticCameraMode : ICameraMode, IMenuCameraMode
{
	public StaticCameraMode()
	{
		CameraTarget = new GameObject("StaticCameraModeTarget").transform;
		CameraTarget.parent = GameManager.Instance.transform;
	}

	public string Name { get { return "Static"; } }
	/// <summary>
	/// Zero makes the manager's transition end on its first step, so switching to this mode is a
	/// hard cut.
	/// </summary>
	public float DefaultTransitionInTime { get { return 0; } }
	public Transform CameraTarget { get; private set; }

	public void HandleUpdate()
	{
	}

	public void HandleEnter(float transitionTime)
	{
	}

	public void HandleExit()
	{
	}

	public void SetCameraLocation(Transform location)
	{
		// Unlike menu mode, this copies both position and rotation.
		CameraTarget.position = location.position;
		CameraTarget.rotation = location.rotation;
	}
}

class ZoomToFitCameraMode : ICameraMode
{
	const float Smoothness = 3f;
	const float TargetFov = 50;

	readonly ICameraController _camera;
	readonly IPointOfInterestController _poi;
	Task _fovTransition;
	readonly Easing _ease;

	public ZoomToFitCameraMode(ICameraController camera, IPointOfInterestController poi)
	{
		_ease = new Easing();
		_camera = camera;
		_poi = poi;
		CameraTarget = new GameObject("ZoomToFitCameraModeTarget").transform;
		CameraTarget.parent = GameManager.Instance.transform;
		// The target starts 60 units up and pitched 65 degrees down until HandleUpdate moves it.
		CameraTarget.position = Vector3.up * 60;
		CameraTarget.rotation = Quaternion.Euler(65, 0, 0);
	}

	public string Name { get { return "ZoomToFit"; } }
	public float DefaultTransitionInTime { get { return 3; } }
	public Transform CameraTarget { get; private set; }


	public void HandleUpdate()
	{
		float additionalZoomOut = 0.5f;
		// The factor is 0.5 × height × cos(90 − pitch). At height 60 and pitch 65 that is 0.5 × 60
		// × 0.906 ≈ 27.2 units pulled back on z.
		float addZoomOut = additionalZoomOut * (CameraTarget.localPosition.y * Mathf.Cos((90f - CameraTarget.localRotation.eulerAngles.x) * Mathf.Deg2Rad)); //increase the zoom slowly, and when the camera is angle, since apparently it doesn't zoom out enough on those circumstance
		Vector3 targetPos = Vector3.Lerp(CameraTarget.localPosition,
			_poi.AverageCenterSmooth + Vector3.back * addZoomOut,
			Smoothness * 2 * Time.deltaTime);

		// Height is eased separately at half the horizontal rate, toward the distance needed to
		// frame the margin rectangle.
		targetPos.y = Mathf.Lerp(CameraTarget.localPosition.y,
			CalculateHeight(_camera.Fov, _poi.PoiRectMargin),
			Smoothness * Time.deltaTime);

		// The final 0.3 blend damps the movement further on top of both lerps.
		CameraTarget.localPosition = Vector3.Lerp(CameraTarget.localPosition, targetPos, 0.3f);
	}
	float CalculateHeight(float fieldOfView, Rect playersRectMargin)
	{
		// PoiRectMargin stores min and max rather than size: x=minX−5, y=maxX+5, width=minZ−5,
		// height=maxZ+5. So x from −4 to 6 gives a width of 20.
		float widthX_FOV = playersRectMargin.y - playersRectMargin.x;
		float depthZ_FOV = playersRectMargin.height - playersRectMargin.width;

		float ratio = widthX_FOV / depthZ_FOV;

		float screenRatio = _camera.Aspect; 

		float distanceFOV = 0;

		// If the area's width to depth ratio is below the screen aspect, depth limits the view.
		// Depth 20 at FOV 50 gives 10 / tan 25° ≈ 21.4.
		if (ratio < screenRatio) {
			distanceFOV = depthZ_FOV * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		} else {
			float verticalFov = fieldOfView * Mathf.Deg2Rad;
			// Otherwise the vertical FOV is turned into a horizontal FOV through the aspect, and
			// the width is fitted instead.
			float horizontalFov = 2*Mathf.Atan (Mathf.Tan (verticalFov/2)*Camera.main.aspect);
			float ffFov = horizontalFov*Mathf.Rad2Deg;
			distanceFOV = widthX_FOV * 0.5f / Mathf.Tan(ffFov * 0.5f * Mathf.Deg2Rad);
		}

		return distanceFOV;
	}

	public void HandleEnter(float transitionTime)
	{
		// The exact float compare skips the transition only when the FOV already equals 50.
		if (_camera.Fov != TargetFov)
		{
			if (_fovTransition != null)
			{
				_fovTransition.Stop();
				_fovTransition = null;
			}
			// The fixed 3 second default is used and the transitionTime argument is not.
			_fovTransition = new Task(FovTransitionRoutine(TargetFov, DefaultTransitionInTime));
		}
	}

	/// <summary>
	/// The start FOV is captured so that the curve follows the easing exactly. deltaTime is used,
	/// so unlike the manager's blend, timeScale affects this transition.
	/// </summary>
	IEnumerator FovTransitionRoutine(float targetFov, float totalTime)
	{
		float startFov = _camera.Fov;
		float rawPerc = 0;
		float easedPerc = 0;
		float elapsedTime = 0;

		while (elapsedTime < totalTime)
		{
			rawPerc = elapsedTime / totalTime;
			easedPerc = _ease.EaseInOut(rawPerc, EaseType.Cubic);
			_camera.SetFov(Mathf.Lerp(startFov, targetFov, easedPerc));

			elapsedTime += Time.deltaTime;
			yield return null;
		}
		_camera.SetFov(targetFov);
	}

	public void HandleExit()
	{
		// Exit stops the FOV change wherever it stands, and the next mode sets its own.
		if (_fovTransition != null)
		{
			_fovTransition.Stop();
			_fovTransition = null;
		}
	}
}
