/*
 * Extends the base level view references with deathmatch handlers for action one, the lower axis
 * and navigation by arm side, plus a toggle for the end-of-match UI.
 */
using UnityEngine;

public interface IDeathmatchLevelViewRefMB : IBaseLevelViewRef {
	void HandleActionOne (float value);
	void HandleLowerAxisInput (Vector2 value);
	void HandleNavigateInput (CharacterArm side, float value);
	void EndOfMatchUiEnabled (bool value);
}
