/*
 * A spawn handler that can also be set up, started and reset.
 */
using UnityEngine;

public interface ILevelZone 
    : ISpawnHandler
{
    void Setup();

    void StartZone();

    void Reset();
}
