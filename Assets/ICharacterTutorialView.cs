/*
 * Shows or hides tutorial prompts for each input type, with an overload that takes a time. It
 * follows a world target, takes a colour, handles death and can be destroyed.
 */
using UnityEngine;

public interface ICharacterTutorialView {
	void SetColor (Color color);
	void UpdateVisible (TutorialInputType type, bool value);
	void UpdateVisible (TutorialInputType type, bool value, float time);
	void SetWorldTarget (Transform value);
	void HandleDeath ();
	void Destroy ();
}
