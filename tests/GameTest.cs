using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// A test that runs the game: its settings are kept in a file of its own, it starts with an empty
    /// blackboard, and the exceptions the game logs are collected.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        readonly string _prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

        protected readonly List<string> Exceptions = new List<string>();

        protected GameTest()
        {
            PlayerPrefs.FilePath = _prefs;
            Application.logMessageReceived += HandleLog;
            // The blackboard is static and keeps the boards of the objects earlier tests left
            // behind. Its keys are the objects' hash codes (26 bits): a new weapon or character may
            // share one with a stale board, and its Add throws (in a level's weapon packs, before
            // the level lets players join). A test starts with it empty, as a new process does.
            Blackboard.Table.Clear();
            Blackboard.CharacterKeys.Clear();
            Blackboard.ItemKeys.Clear();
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
