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
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            DontDestroyOnLoad(gameObject);
        }
        else
            instance = this;
    }

    protected Callback<GameOverlayActivated_t> gameOverlayActivatedCallback;

    // Use this for initialization
    void Start()
    {
        // Steam setup only runs when the flag is on and SteamManager has initialized. Otherwise
        // isInitialized stays false.
        if (enableSteamworks && SteamManager.Initialized)
        {
            if (resetStatsAndAchievements)
            {
                // Passing true wipes achievements as well as stats.
                SteamUserStats.ResetAllStats(true);
            }

            isInitialized = true;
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
        // m_bActive is a byte flag, so any nonzero value means the overlay opened.
        if (callback.m_bActive != 0)
            Debug.Log("Steam Overlay activated");
        else
            Debug.Log("Steam Overlay deactivated");
    }

    public void SendDamageDealtEvent(float damage)
    {
        // Each sender checks only enableSteamworks, not whether Steam actually initialized.
        if (enableSteamworks)
        {
            // SetStat stores this event's value as the stat, so no running sum is kept here.
            // StoreStats then uploads the change.
            SteamUserStats.SetStat("TOTAL_DAMAGE", damage);
            SteamUserStats.StoreStats();
        }
    }

    public void SendCharacterDeath()
    {
        if (enableSteamworks)
        {
            SteamUserStats.SetStat("CHARACTER_DEATH", 1);
            SteamUserStats.StoreStats();
        }
    }

    public void SendSpawnEvent()
    {
        if (enableSteamworks)
        {
            SteamUserStats.SetStat("CHARACTER_SPAWN", 1);
            SteamUserStats.StoreStats();
        }
    }

    public void SendDropItemEvent(ItemType item)
    {
        if (enableSteamworks)
        {
            // The item's enum value is stored as the stat, so reordering ItemType changes what
            // gets reported.
            SteamUserStats.SetStat("WEAPON_DROPPED", (int) item);
            SteamUserStats.StoreStats();
        }
    }
}
