/*
 * Extends vignetting adjustment with the camera's transforms, field-of-view and aspect readings,
 * fades, placement and a projection from world to screen.
 */
using UnityEngine;


public interface ICameraController : ICameraVignettingAdj {
	Transform MyTransform{ get; }
	Transform ScreenSpaceContainer { get; }
	float Fov { get; }
	float StandardFov { get; }
	float Aspect { get; }

	/// <summary>
	/// Both fades default to half a second when the caller passes no time.
	/// </summary>
	void FadeIn (float time = 0.5f);
	void FadeOut (float time = 0.5f);
	void SetLocation (Vector3 position, Quaternion rotation);
	void SetFov (float value);
	void SetBlurredCorners (bool value);

	/// <summary>
	/// Returns a two-component screen position for a world position.
	/// </summary>
	Vector2 WorldToScreenPoint (Vector3 position);
}
