/*
 * Creates an IPlayerTutorial for a given colour and enables or disables tutorials as a whole.
 */
using UnityEngine;

public interface ICharacterTutorialManager {
	IPlayerTutorial Create(Color color);
	void SetActive (bool value);
}
