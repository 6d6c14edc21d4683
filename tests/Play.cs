using System;
using System.Collections.Generic;
using Host;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// What the tests share: a level started and pad players joined on it as the host runs them,
    /// scripted input, the game's settings and players, the death zone's kill, and private fields.
    /// </summary>
    static class Play
    {
        public static GlobalGameSettingsMB Settings { get { return GameManager.Instance.GetComponent<GlobalGameSettingsMB>(); } }

        public static AbstractPlayerManager Players { get { return GameManager.Instance.MyPlayerManager; } }

        public static IPlayerController Player(int id)
        {
            return Players.GetPlayer(id);
        }

        /// <summary>
        /// Starts the level, joins pad 1 (press A) and runs until its character stands.
        /// </summary>
        public static IPlayerController Join(SwordyLevels level = SwordyLevels.OctopusArena)
        {
            Start(level, 1);
            return Player(0);
        }

        /// <summary>
        /// Starts the level as the host does and joins the pads (see <see cref="JoinPads"/>).
        /// </summary>
        public static void Start(SwordyLevels? level, int pads, int frames = 400, int first = 120, int every = 20, int press = 10, int hold = 5, params string[] events)
        {
            HostGame.Start(level);
            JoinPads(pads, frames, first, every, press, hold, events);
        }

        /// <summary>
        /// Pads 1 to <paramref name="pads"/> are plugged in, one every <paramref name="every"/> frames
        /// from frame <paramref name="first"/>, and each presses A <paramref name="press"/> frames
        /// after it, for <paramref name="hold"/> frames; the other events follow, and the script runs
        /// that many frames.
        /// </summary>
        public static void JoinPads(int pads, int frames = 400, int first = 120, int every = 20, int press = 10, int hold = 5, params string[] events)
        {
            var all = new List<string>();
            for (int i = 1; i <= pads; i++)
            {
                int plugged = first + (i - 1) * every;
                all.Add(plugged + ":pad");
                all.Add(plugged + press + ":press:" + i + ":Action1:" + hold);
            }
            all.AddRange(events);
            Run(frames, all.ToArray());
        }

        /// <summary>
        /// Runs the scripted events (frames counted from now) and that many frames.
        /// </summary>
        public static void Run(int frames, params string[] events)
        {
            var script = new Script();
            foreach (var e in events)
            {
                script.Add(e);
            }
            script.Run(frames);
        }

        /// <summary>
        /// Holds the key down for a frame, lets it go and runs <paramref name="after"/> frames more.
        /// </summary>
        public static void Key(KeyCode key, int after = 1)
        {
            Input.SetKey(key, true);
            HostGame.Run(1);
            Input.SetKey(key, false);
            HostGame.Run(after);
        }

        /// <summary>
        /// Starts the test level, loads the scene beside it as the host's --scene does and runs the frames.
        /// </summary>
        public static void StartScene(string scene, int frames)
        {
            HostGame.Start(SwordyLevels.TestLevel);
            TestScenes.Start(scene);
            HostGame.Run(frames);
        }

        /// <summary>
        /// The field of the object or of a base class, of any type (Placeholders.Get takes reference types).
        /// </summary>
        public static T Field<T>(object target, string name)
        {
            return (T)Placeholders.Get<object>(target, name);
        }

        /// <summary>
        /// Pad N's character falls into the level's death zone, <paramref name="frames"/> frames
        /// apart, until <paramref name="done"/>, at most <paramref name="tries"/> times.
        /// </summary>
        public static void KillOut(int pad, int frames, Func<bool> done, int tries = int.MaxValue)
        {
            for (int i = 0; i < tries && !done(); i++)
            {
                Run(frames, "0:fall:" + pad);
            }
        }

        public static CharacterViewRef View(ICharacterController character)
        {
            return character.MyGameObject.GetComponent<CharacterViewRef>();
        }
    }
}
