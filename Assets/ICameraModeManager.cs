/*
 * Declares switching between overview, standard and menu camera modes; Menu takes an optional
 * transition time that defaults to -1.
 */
using UnityEngine;


public interface ICameraModeManager {
	void Overview (Transform cameraTargetLocation);
	void Standard ();
	void Menu (Transform cameraTargetLocation, float transitionTimeOverride = -1);
}
