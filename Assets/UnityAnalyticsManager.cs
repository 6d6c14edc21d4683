/*
 * Static helpers that send Unity Analytics custom events. Each one clears and refills one shared
 * dictionary, so an event carries only its own keys. Damage and death also send heatmap points
 * stamped with time since level load, but only while the heatmap flag is true.
 */
using System.Collections.Generic;
using UnityAnalyticsHeatmap;
using UnityEngine;
using UnityEngine.Analytics;

public static class UnityAnalyticsManager
{
    private static readonly Dictionary<string, object> EventDictionary = new Dictionary<string, object>();
    /// <summary>
    /// The flag starts false, and nothing shown sets it to true.
    /// </summary>
    private static bool enableHeatMapAnalytics = false;

    public static void SendDamageDealtEvent(float damage, ItemType itemType, Vector3 position)
    {
        EventDictionary.Clear();
        EventDictionary["Damage"] = damage;
        EventDictionary["Item_Type"] = itemType.ToString();
        Analytics.CustomEvent("DamageDealt", EventDictionary);

        if (enableHeatMapAnalytics)
            HeatmapEvent.Send("Damage", position, Time.timeSinceLevelLoad);
    }

    public static void SendCharacterDeath(Vector3 position)
    {
        EventDictionary.Clear();
        // The value is always the literal "Player", whichever character died.
        EventDictionary["CharacterDeath"] = "Player";
        Analytics.CustomEvent("CharacterDeath", EventDictionary);

        if (enableHeatMapAnalytics)
            HeatmapEvent.Send("CharacterDeath", position, Time.timeSinceLevelLoad);
    }

    public static void SendSpawnEvent()
    {
        EventDictionary.Clear();
        EventDictionary["CharacterSpawn"] = "Player";
        Analytics.CustomEvent("CharacterSpawn", EventDictionary);
    }

    public static void SendDropItemEvent(ItemType item)
    {
        EventDictionary.Clear();
        EventDictionary["ItemType"] = item.ToString();
        Analytics.CustomEvent("DropItem", EventDictionary);
    }
}
