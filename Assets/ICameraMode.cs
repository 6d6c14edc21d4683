/*
 * Declares one camera mode with a name, a default transition-in time and a target transform,
 * driven by enter, update and exit hooks.
 */
using UnityEngine;

public interface ICameraMode {
	string Name { get; }
	float DefaultTransitionInTime { get; }
	Transform CameraTarget { get; }
	
	void HandleUpdate ();
	void HandleEnter(float transitionTime);
	void HandleExit ();
}
