/*
 * Turns game events into Steam user stats from a single component that persists across scenes.
 * Start does the Steam setup only when enableSteamworks is on and SteamManager reports it is
 * initialized. The counter methods read a stat, add to it and upload it, and each checks
 * enableSteamworks.
 */
using Steamworks;
using UnityEngine;

public class SteamIntegration : MonoBehaviour
{
    public static SteamIntegration instance;

    public bool enableSteamworks = true;
    public bool resetStatsAndAchievements;
    private bool isInitialized;

    void Awake()
    {
        // A later copy destroys its own GameObject, so the first instance stays the one that sends
        // stats.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Held in a field so the registered callback stays referenced for the object's lifetime.
    /// </summary>
    protected Callback<GameOverlayActivated_t> gameOverlayActivatedCallback;

    // Use this for initialization
    void Start()
    {
        if (enableSteamworks && SteamManager.Initialized)
        {
            if (resetStatsAndAchievements)
            {
                // The true argument also clears achievements, not just stats.
                SteamUserStats.ResetAllStats(true);
            }

            isInitialized = true;
            // The stats arrive asynchronously from Steam after this request.
            SteamUserStats.RequestCurrentStats();
            gameOverlayActivatedCallback =
                Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);

            Debug.Log("Steam Account = " + SteamFriends.GetPersonaName());
            SteamUserStats.SetStat("TEST_STAT", 1);
            SteamUserStats.SetAchievement("TEST");
        }
    }

    private void OnGameOverlayActivated(GameOverlayActivated_t callback)
    {
        if (callback.m_bActive != 0)
            Debug.Log("Steam Overlay activated");
        else
            Debug.Log("Steam Overlay deactivated");
    }

    public void SendDamageDealtEvent(float damage)
    {
        if (enableSteamworks)
        {
            // The current stat is read and this event's value added, so a running sum is kept.
            // StoreStats then uploads the change.
            float totalDamage;
            SteamUserStats.GetStat("TOTAL_DAMAGE", out totalDamage);
            SteamUserStats.SetStat("TOTAL_DAMAGE", totalDamage + damage);
            SteamUserStats.StoreStats();
        }
    }

    public void SendCharacterDeath()
    {
        if (enableSteamworks)
        {
            int deaths;
            // The int overload matches an integer stat; a stored 4 becomes 5, then StoreStats
            // uploads it.
            SteamUserStats.GetStat("CHARACTER_DEATH", out deaths);
            SteamUserStats.SetStat("CHARACTER_DEATH", deaths + 1);
            SteamUserStats.StoreStats();
        }
    }

    public void SendSpawnEvent()
    {
        if (enableSteamworks)
        {
            int spawns;
            SteamUserStats.GetStat("CHARACTER_SPAWN", out spawns);
            SteamUserStats.SetStat("CHARACTER_SPAWN", spawns + 1);
            SteamUserStats.StoreStats();
        }
    }

    public void SendDropItemEvent(ItemType item)
    {
        if (enableSteamworks)
        {
            // Stores the item's enum value, not a count, so each drop replaces the last; an item
            // valued 3 sets WEAPON_DROPPED to 3.
            SteamUserStats.SetStat("WEAPON_DROPPED", (int) item);
            SteamUserStats.StoreStats();
        }
    }
}
