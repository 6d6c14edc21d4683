/*
 * A spawn spot with a spawn position, a call for the next kill-point position and a color from a
 * visual option.
 */
using UnityEngine;

public interface ISpawnLocation {
    Vector3 SpawnPosition { get; }
    Vector3 GetNextKillPointPosition();
    void SetColor(IVisualOptionModel visualOption);
}
