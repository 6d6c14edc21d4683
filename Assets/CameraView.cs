/*
 * Camera behaviour that takes over the scene's own camera. On start and after each level load it
 * looks for an object tagged SceneCamera. It replaces its own extra behaviours with copies of that
 * object's behaviours, copies the camera settings, then destroys the source. It also animates the
 * vignette blur over one second.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;

public class CameraView : MonoBehaviour
{
	const string SCENE_CAMERA = "SceneCamera";
	const float _animTime = 1f;

	public Transform ScreenSpaceContainer;

	UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration _vig;
	Task _blurTask;
	Task _vigBlurTask;
	float _transition;
	readonly Easing _ease = new Easing();

	public void Awake()
	{
		_vig = GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
	}

	public void Start()
	{
		UpdateCamera();
	}

	public void OnLevelWasLoaded(int level)
	{
		UpdateCamera();
	}

	void UpdateCamera()
	{
		GameObject sceneCam = GameObject.FindGameObjectWithTag(SCENE_CAMERA);
		if (sceneCam != null)
		{
			// The source's behaviours are collected before this object's behaviours are removed.
			MonoBehaviour[] data = sceneCam.GetComponents<MonoBehaviour>();

			foreach (MonoBehaviour m in gameObject.GetComponents<MonoBehaviour>())
				if (m.GetType() != typeof(UnityEngine.Camera) && m.GetType() != typeof(CameraView))
					DestroyImmediate(m);

			GetComponent<UnityEngine.Camera>().CopyFrom(sceneCam.GetComponent<UnityEngine.Camera>());

			for (int i = 0; i < data.Length; i++)
			{
				if (data[i] != null && (data[i].GetType() != typeof(UnityEngine.Camera) && data[i].GetType() != typeof(CameraView)))
				{
					Component c = gameObject.GetComponent(data[i].GetType());
					if (c == null)
						c = gameObject.AddComponent(data[i].GetType());

					// Reflection copies public instance fields only. Properties and private fields
					// keep their defaults.
					foreach (FieldInfo f in data[i].GetType().GetFields())
						f.SetValue(c, f.GetValue(data[i]));
					
					((MonoBehaviour)c).enabled = data[i].enabled;
				}
			}
			// The lookup is repeated because the earlier effect instance was destroyed and
			// replaced.
			_vig = GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
		}
		Destroy(sceneCam);
	}

	public void VignettingSet(bool value)
	{
		float target = 0f;
		// On means blur 0.5, and off means blur 0.
		if (value)
			target = 0.5f;

		if (_vigBlurTask != null)
		{
			_vigBlurTask.Stop();
			_vigBlurTask = null;
		}

		// The animation starts from the current blur, so an interrupted fade carries on from where
		// it stopped.
		_vigBlurTask = new Task(VigBlurRoutine(_vig.blur, target, _animTime));
	}

	IEnumerator VigBlurRoutine(float origin, float target, float totalTime)
	{
		float diff = target - origin;
		float startTime = Time.realtimeSinceStartup;
		float rawPerc = 0f;
		float elapsedTime = 0;

		while (elapsedTime < totalTime)
		{
			rawPerc = elapsedTime / totalTime;
			_transition = _ease.EaseInOut(rawPerc, EaseType.Cubic);

			// For origin 0 and target 0.5, an eased fraction of 0.4 gives blur 0.2.
			_vig.blur = origin + _transition * diff;

			elapsedTime = Time.realtimeSinceStartup - startTime;
			yield return null;
		}
	}
}
