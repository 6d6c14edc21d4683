using System;
using System.Collections.Generic;
using System.Globalization;
using InControl;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: runs the game from the "Base" scene on scripted input.
    ///
    ///   dotnet run --project host -- [--level NAME] [--frames N] [--seed N] [EVENT ...]
    ///
    /// EVENT is FRAME:WHAT, done before that frame runs:
    ///   120:pad                     attach a new pad (pads are numbered 1, 2, ... in attach order)
    ///   130:press:1:Action1[:10]    pad 1 holds a control (InControl's InputControlType) for 10 frames (default 5)
    ///   140:stick:1:LeftStickRight:0.8[:30]   pad 1 holds a control at a value
    ///   400:detach:1                unplug pad 1
    ///   200:key:Escape[:5]          a keyboard key (KeyCode) held for 5 frames
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "smartglass") return SmartGlassExample.Run(args);

            SwordyLevels? level = null;
            int frames = 600;
            var script = new Script();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--level":
                        level = (SwordyLevels)Enum.Parse(typeof(SwordyLevels), args[++i]);
                        break;
                    case "--frames":
                        frames = int.Parse(args[++i]);
                        break;
                    case "--seed":
                        UnityEngine.Random.InitState(int.Parse(args[++i]));
                        break;
                    default:
                        script.Add(args[i]);
                        break;
                }
            }

            HostGame.Start(level);
            script.Run(frames);
            Console.WriteLine("host: ran " + frames + " frames, " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s of game time");
            return 0;
        }
    }

    /// <summary>
    /// Scripted input: what the players and the keyboard do at given frames.
    /// </summary>
    public class Script
    {
        readonly List<KeyValuePair<int, Action>> _events = new List<KeyValuePair<int, Action>>();

        public void Add(string spec)
        {
            var parts = spec.Split(':');
            int frame = int.Parse(parts[0]);
            switch (parts[1])
            {
                case "pad":
                    At(frame, () => HostGame.AttachPad());
                    break;
                case "detach":
                    At(frame, () => InputManager.DetachDevice(Pad(parts[2])));
                    break;
                case "press":
                    Hold(frame, parts, 3, 1f, parts.Length > 4 ? int.Parse(parts[4]) : 5);
                    break;
                case "stick":
                    Hold(frame, parts, 3, float.Parse(parts[4], CultureInfo.InvariantCulture), parts.Length > 5 ? int.Parse(parts[5]) : 5);
                    break;
                case "key":
                    var key = (KeyCode)Enum.Parse(typeof(KeyCode), parts[2]);
                    int keyFrames = parts.Length > 3 ? int.Parse(parts[3]) : 5;
                    At(frame, () => Input.SetKey(key, true));
                    At(frame + keyFrames, () => Input.SetKey(key, false));
                    break;
                default:
                    throw new ArgumentException("unknown event " + spec);
            }
        }

        /// <summary>
        /// Runs the frames, doing each event before the frame it names (counted from this call).
        /// </summary>
        public void Run(int frames)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                foreach (var e in _events)
                {
                    if (e.Key == frame)
                    {
                        e.Value();
                    }
                }
                HostGame.Run(1);
            }
        }

        void At(int frame, Action action)
        {
            _events.Add(new KeyValuePair<int, Action>(frame, action));
        }

        void Hold(int frame, string[] parts, int controlIndex, float value, int frames)
        {
            var control = (InputControlType)Enum.Parse(typeof(InputControlType), parts[controlIndex]);
            At(frame, () => Pad(parts[2]).SetControl(control, value));
            At(frame + frames, () => Pad(parts[2]).SetControl(control, 0f));
        }

        static InputDevice Pad(string number)
        {
            return HostGame.Pads[int.Parse(number) - 1];
        }
    }
}
