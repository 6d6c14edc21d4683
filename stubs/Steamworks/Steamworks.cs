// Stands in for Steamworks.NET (Steam platform service) and its SteamManager script: no Steam client;
// the stats and achievements set are kept here for a test to read, and logged when they change.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        public static readonly Dictionary<string, float> Stats = new Dictionary<string, float>();
        public static readonly HashSet<string> Achievements = new HashSet<string>();

        public static bool RequestCurrentStats()
        {
            return true;
        }

        public static bool GetStat(string name, out int data)
        {
            float value;
            bool found = Stats.TryGetValue(name, out value);
            data = (int)value;
            return found;
        }

        public static bool GetStat(string name, out float data)
        {
            return Stats.TryGetValue(name, out data);
        }

        public static bool SetStat(string name, int data)
        {
            return SetStat(name, (float)data);
        }

        /// <summary>
        /// Keeps the stat; a new value is logged.
        /// </summary>
        public static bool SetStat(string name, float data)
        {
            float old;
            if (!Stats.TryGetValue(name, out old) || old != data)
            {
                UnityEngine.Debug.Log("Steam: stat " + name + " = " + data);
            }
            Stats[name] = data;
            return true;
        }

        public static bool SetAchievement(string name)
        {
            Achievements.Add(name);
            UnityEngine.Debug.Log("Steam: achievement " + name);
            return true;
        }

        public static bool StoreStats()
        {
            return true;
        }

        public static bool ResetAllStats(bool achievementsToo)
        {
            Stats.Clear();
            if (achievementsToo) Achievements.Clear();
            return true;
        }
    }

    public static class SteamFriends
    {
        public static string PersonaName = "Player";

        public static string GetPersonaName()
        {
            return PersonaName;
        }
    }

    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }

    /// <summary>
    /// A registered handler of the Steam callback T; with no Steam client, none is ever sent.
    /// </summary>
    public class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        public static Callback<T> Create(DispatchDelegate func)
        {
            return new Callback<T>();
        }
    }
}

/// <summary>
/// Steam is not running here: Initialized stays false unless a test sets it.
/// </summary>
public static class SteamManager
{
    public static bool Initialized { get; set; }
}
