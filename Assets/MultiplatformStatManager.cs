/*
 * Forwards each gameplay stat event to two sinks in turn: the Steam integration singleton, which
 * gets only the value it tallies, and the Unity analytics manager, which also gets item type and
 * position. SteamIntegration.instance must already be set by its Awake.
 */
using UnityEngine;

public static class MultiplatformStatManager
{
    public static void SendDamageDealt(float damage, ItemType itemType, Vector3 position)
    {
        // The Steam call runs first, so if it throws, the analytics event for this hit is not
        // sent.
        SteamIntegration.instance.SendDamageDealtEvent(damage);
        UnityAnalyticsManager.SendDamageDealtEvent(damage, itemType, position);
    }

    public static void SendCharacterDeath(Vector3 position)
    {
        SteamIntegration.instance.SendCharacterDeath();
        UnityAnalyticsManager.SendCharacterDeath(position);
    }

    public static void SendSpawnEvent()
    {
        SteamIntegration.instance.SendSpawnEvent();
        UnityAnalyticsManager.SendSpawnEvent();
    }

    public static void SendDropItemEvent(ItemType item)
    {
        SteamIntegration.instance.SendDropItemEvent(item);
        UnityAnalyticsManager.SendDropItemEvent(item);
    }

    public static void SendJumpEvent()
    {
    }
}
