/*
 * Declares setting a camera view and toggling vignetting; ICameraController extends this
 * interface.
 */
using UnityEngine;


public interface ICameraVignettingAdj {
	void SetView (CameraView view);
	void VignettingSet (bool value);
}
