using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// A test that runs the game: its settings are kept in a file of its own, and the exceptions the
    /// game logs are collected.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        readonly string _prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

        protected readonly List<string> Exceptions = new List<string>();

        protected GameTest()
        {
            PlayerPrefs.FilePath = _prefs;
            Application.logMessageReceived += HandleLog;
        }

        void HandleLog(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception)
            {
                Exceptions.Add(condition);
            }
        }

        public void Dispose()
        {
            Application.logMessageReceived -= HandleLog;
            Engine.Reset();
            File.Delete(_prefs);
        }
    }
}
