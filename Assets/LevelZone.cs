/*
 * Base zone whose setup, new-player, start and reset hooks all do nothing unless a subclass
 * overrides them.
 */
using UnityEngine;

public abstract class LevelZone : MonoBehaviour, ISpawnHandler, ILevelZone
{
    public virtual void Setup()
    {
    }

    public virtual void SetupNewPlayer(IPlayerController value)
    {
    }

    public virtual void StartZone()
    {
    }

    public virtual void Reset()
    {
    }
}
