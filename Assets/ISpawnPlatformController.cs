/*
 * A spawn location that can also be cleared and removed.
 */
using UnityEngine;
using UniRx;


internal interface ISpawnPlatformController : ISpawnLocation {
    void Clear();
    void Remove();
}
