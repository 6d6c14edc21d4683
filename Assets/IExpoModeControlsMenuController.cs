/*
 * Opens a controls menu at a Vector3 location, closes it and resets it.
 */
using UnityEngine;
using UniRx;


public interface IExpoModeControlsMenuController {
	void OpenMenu(Vector3 menuLocation);
	void CloseMenu ();
	void Reset ();
}
