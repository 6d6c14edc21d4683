using System;
using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays Unity's part for the game: registers the scenes, loads "Base" (whose GameManager is the
    /// game's entry point), and runs frames with the scripted input.
    /// </summary>
    public static class HostGame
    {
        /// <summary>
        /// Level scenes by the names the game loads them under (BaseLevelModel.cs), with the level
        /// view and the zone each one holds.
        /// </summary>
        public static readonly Dictionary<string, Type[]> LevelScenes = new Dictionary<string, Type[]>
        {
            { "OctopusArena", new[] { typeof(DeathmatchLevelViewRefMB), typeof(OctopusArenaDeathmatchZone) } },
            { "BlackPeakArena", new[] { typeof(DeathmatchLevelViewRefMB), typeof(PeakArenaDeathmatchZone) } },
            { "WhitePeakArena", new[] { typeof(DeathmatchLevelViewRefMB), typeof(PeakArenaDeathmatchZone) } },
            { "LudusArena", new[] { typeof(DeathmatchLevelViewRefMB), typeof(LudusArenaDeathmatchZone) } },
            { "GuardiansArena", new[] { typeof(DeathmatchLevelViewRefMB), typeof(GuardiansArenaDeathmatchZone) } },
            { "UndergroundArena", new[] { typeof(DeathmatchLevelViewRefMB), typeof(UndergroundArenaDeathmatchZone) } },
            { "DesertRuinArena", new[] { typeof(DeathmatchLevelViewRefMB), typeof(DeathmatchZone) } },
            { "OasisFallsArena", new[] { typeof(DeathmatchLevelViewRefMB), typeof(DeathmatchZone) } },
            { "OctopusArenaHordeTest", new[] { typeof(DeathmatchLevelViewRefMB), typeof(OctopusArenaDeathmatchZone) } },
            { "ForrestSportsball", new[] { typeof(SportsballLevelViewRefMB), typeof(SportsballZone) } },
            { "ForrestCamp", new[] { typeof(CampLevelViewRefMB), typeof(CampLevelZone) } },
            { "KeepArena", new[] { typeof(CaptureTheFlagLevelViewRefMB), typeof(KeepArenaCTFZone) } },
            { "OverworldMap", new[] { typeof(MapLevelViewRefMB), typeof(MapZone) } },
            { "TestLevel", new[] { typeof(TestLevelViewRefMB), typeof(DeathmatchZone) } },
        };

        /// <summary>
        /// Pads attached by the script, in the order they were attached.
        /// </summary>
        public static readonly List<InputDevice> Pads = new List<InputDevice>();

        /// <summary>
        /// Starts the game afresh: a clean engine and blackboard, every scene registered, "Base" loaded, and the
        /// level to start on handed to GameManager before its Start runs. Null keeps the game's
        /// own first level (GlobalSettings.FirstLevelToLoad). A scene other than "Base" opens that
        /// scene first, as opening it in the editor would.
        /// </summary>
        public static void Start(SwordyLevels? level, string firstScene = "Base")
        {
            Engine.Reset();
            InputManager.Reset();
            Pads.Clear();
            // The bots' blackboard is static: the engine's reset drops the objects of an earlier
            // start without the game's own clean-up, and their boards' keys (hash codes, 26 bits)
            // could meet a new object's, whose Add throws. The game starts with it empty, as a new
            // process does.
            Blackboard.Table.Clear();
            Blackboard.CharacterKeys.Clear();
            Blackboard.ItemKeys.Clear();

            Register("Base", BaseScene.Build);
            foreach (var scene in LevelScenes)
            {
                var types = scene.Value;
                var name = scene.Key;
                Register(name, () => LevelScene.Build(name, types[0], types[1]));
            }
            Register(SwordyLevels.Video_Trailer.ToString(), () => LevelParts.Video(SwordyLevels.Video_Trailer.ToString()));
            Register(SwordyLevels.Video_Gameplay.ToString(), () => LevelParts.Video(SwordyLevels.Video_Gameplay.ToString()));

            Engine.LoadScene(firstScene);
            if (level.HasValue)
            {
                GameManager.Instance.OverrideLevelLoad(level.Value);
            }
        }

        /// <summary>
        /// Attaches a new pad, as plugging one in would.
        /// </summary>
        public static InputDevice AttachPad()
        {
            var pad = new InputDevice("Pad " + (Pads.Count + 1));
            Pads.Add(pad);
            InputManager.AttachDevice(pad);
            return pad;
        }

        /// <summary>
        /// Pad N (numbered 1, 2, ... as attached), or null.
        /// </summary>
        public static InputDevice Pad(string pad)
        {
            int n;
            return int.TryParse(pad, out n) && n >= 1 && n <= Pads.Count ? Pads[n - 1] : null;
        }

        /// <summary>
        /// The player WHO names: the player who plays with pad N, or botN, the Nth bot player in
        /// the order the bots joined (bot1 the first); null when there is none.
        /// </summary>
        public static IPlayerController Player(string who)
        {
            var players = GameManager.Instance == null ? null : GameManager.Instance.MyPlayerManager;
            if (players != null && who.StartsWith("bot"))
            {
                int n;
                var bots = players.GetPlayerList().Where(p => !p.IsHuman).ToList();
                return int.TryParse(who.Substring(3), out n) && n >= 1 && n <= bots.Count ? bots[n - 1] : null;
            }
            var device = Pad(who);
            return players == null || device == null ? null : players.GetPlayerList().FirstOrDefault(p => ((InputDeviceControllerBase)p.Input.Device).MyInputDevice == device);
        }

        /// <summary>
        /// Whether WHO names a player (a pad number or botN) rather than something in the level.
        /// </summary>
        public static bool NamesPlayer(string who)
        {
            return who.All(char.IsDigit) || who.StartsWith("bot");
        }

        /// <summary>
        /// What is printed when the player WHO names has no character: "pad 3 has no character",
        /// "bot1 has no character", or "no bot7" when there is no such bot.
        /// </summary>
        public static string NoCharacter(string who)
        {
            return !who.StartsWith("bot") ? "pad " + who + " has no character" : Player(who) == null ? "no " + who : who + " has no character";
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Step();
                PlayWatch.Watch();
                BotWatch.Watch();
                MenuScene.Watch();
                ItemScene.Watch();
            }
        }

        static void Register(string name, Action build)
        {
            Engine.RegisterScene(name, () =>
            {
                build();
                Console.WriteLine("host: scene " + name + " loaded");
            });
        }
    }
}
