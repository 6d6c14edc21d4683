/*
 * Platform visuals: glow alpha and color, and a node position looked up by an integer.
 */
using UnityEngine;

public interface ISpawnPlatformView {
    void UpdateGlowAlpha(float newValue);
    void ChangeGlowColor(Color value);
	Vector3 GetNodePosition (int value);
}
