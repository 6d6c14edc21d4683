/*
 * Level view ref that also receives map input: action one, lower axis, per-arm navigation and
 * scene loaded.
 */
using UnityEngine;

public interface IMapLevelViewRef 
    : IBaseLevelViewRef
{
    void HandleActionOne(float value);

    void HandleLowerAxisInput(Vector2 value);

    void HandleNavigateInput(CharacterArm side, float value);

    void HandleSceneLoaded();
}
