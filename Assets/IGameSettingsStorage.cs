/*
 * Exposes only Dispose, so holders can release the storage and do nothing more.
 */
using UnityEngine;

public interface IGameSettingsStorage
{
    void Dispose();
}
