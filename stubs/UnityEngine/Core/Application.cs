// Stands in for the Unity engine: Application, the running player; Quit and OpenURL are only recorded and logged.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Gets every message that Debug logs.</summary>
        public static event LogCallback logMessageReceived;

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return Engine.Editor; } }

        /// <summary>A folder for files the game keeps between runs: UnityStandIn in the user's application-data folder.</summary>
        public static string persistentDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UnityStandIn"); }
        }

        public static string loadedLevelName { get { return Engine._sceneName; } }

        /// <summary>Records the request in Engine.QuitRequested; the host decides when to stop.</summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        internal static void Report(string condition, string stackTrace, LogType type)
        {
            var handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }
    }
}
