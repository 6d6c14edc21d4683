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
    ///   dotnet run --project host -- [--level NAME] [--frames N] [--seed N] [--editor] [--bots N] [--gif] [EVENT ...]
    ///
    /// --editor runs as in the editor's play mode (Application.isEditor); --bots N sets the GameManager's
    /// DebugBotsAutoJoin, the bots the editor adds at each level start; --gif sets GifShadowRecord (the pause
    /// menu plays the shadow recording).
    ///
    /// EVENT is FRAME:WHAT, done before that frame runs:
    ///   120:pad                     attach a new pad (pads are numbered 1, 2, ... in attach order)
    ///   130:press:1:Action1[:10]    pad 1 holds a control (InControl's InputControlType) for 10 frames (default 5)
    ///   140:stick:1:LeftStickRight:0.8[:30]   pad 1 holds a control at a value
    ///   400:detach:1                unplug pad 1
    ///   460:attach:1                plug pad 1 back in
    ///   200:key:Escape[:5]          a keyboard key (KeyCode) held for 5 frames
    ///   300:click:Restart[:0.5]     a mouse click on the active UI control of that name (a slider is set to the value)
    ///   320:setting:QualityLow:true a setting set through the dev console's binding (needs --dev-console)
    ///
    /// --dev-console switches on the GameManager's DevConsole (the ` key shows it).
    /// --debug-keys switches on its DebugKeyboardCommands (F1 slow time, F2 normal, F3 freeze, F4 reset, F5 kill all,
    /// F6 push player 1, F7 infinite lives, F8 starting lives); --weapon-debug its weapon damage and slide markers.
    /// --open NAME opens a level scene directly (as opening it in the editor), which loads "Base" itself.
    /// --expo switches on the GameManager's ExpoMode (the show-floor cycle).
    /// --scene NAME loads a developer's scene (host/TestScenes.cs) beside the game once its level has started.
    /// --pickup SCHEME sets the pickup scheme (PickupScheme: TouchPickup, GrabbyHandsV2LeftGrabOffhand, GrabbyHandsV3Hold,
    /// GrabbyHandsV4FaceButton); --auto-throw switches on GrabActionAutoThrow (V3: grabbing while swinging throws);
    /// --armour switches on Armour (armour handed out at each spawn).
    /// The item events (host/ItemScene.cs): 300:item:1:Sword lays an item before pad 1's character, touching it;
    /// 500:pull:25 turns the last lever placed to 25 degrees. The physics events (host/PhysicsScene.cs):
    /// 300:hit:1:2:Head:12[:Point], 300:fall:2, 300:coin:1, 300:enter:1:NAME.
    /// Events name players by their pad; a pad, control or setting that is not there is printed and skipped.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "smartglass") return SmartGlassExample.Run(args);

            SwordyLevels? level = null;
            int frames = 600;
            bool devConsole = false;
            int bots = 0;
            bool editor = false;
            bool gif = false;
            bool debugKeys = false;
            bool weaponDebug = false;
            string scene = null;
            string open = null;
            bool expo = false;
            PickupScheme? pickup = null;
            bool autoThrow = false;
            bool armour = false;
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
                    case "--gif":
                        gif = true;
                        break;
                    case "--editor":
                        editor = true;
                        break;
                    case "--bots":
                        bots = int.Parse(args[++i]);
                        break;
                    case "--dev-console":
                        devConsole = true;
                        break;
                    case "--seed":
                        UnityEngine.Random.InitState(int.Parse(args[++i]));
                        break;
                    case "--debug-keys":
                        debugKeys = true;
                        break;
                    case "--weapon-debug":
                        weaponDebug = true;
                        break;
                    case "--scene":
                        scene = args[++i];
                        break;
                    case "--open":
                        open = args[++i];
                        break;
                    case "--expo":
                        expo = true;
                        break;
                    case "--pickup":
                        pickup = (PickupScheme)Enum.Parse(typeof(PickupScheme), args[++i]);
                        break;
                    case "--auto-throw":
                        autoThrow = true;
                        break;
                    case "--armour":
                        armour = true;
                        break;
                    default:
                        script.Add(args[i]);
                        break;
                }
            }

            if (open != null && !HostGame.LevelScenes.ContainsKey(open))
            {
                Console.WriteLine("host: no level scene " + open + " to open; scenes: " + string.Join(", ", HostGame.LevelScenes.Keys));
                open = null;
            }
            HostGame.Start(level, open ?? "Base");
            if (open != null) HostGame.Run(1);
            Placeholders.Set(GameManager.Instance.GetComponent<GlobalGameSettingsMB>(), "_expoMode", expo);
            Engine.Editor = editor;
            GameManager.Instance.GetComponent<GlobalGameSettingsMB>().DebugBotsAutoJoin = bots;
            Placeholders.Set(GameManager.Instance.GetComponent<GlobalGameSettingsMB>(), "_gifShadowRecord", gif);
            Placeholders.Set(GameManager.Instance.GetComponent<GlobalGameSettingsMB>(), "_devConsole", devConsole);
            Placeholders.Set(GameManager.Instance.GetComponent<GlobalGameSettingsMB>(), "_debugKeyboardCommands", debugKeys);
            Placeholders.Set(GameManager.Instance.GetComponent<GlobalGameSettingsMB>(), "_weaponDebugDamage", weaponDebug);
            Placeholders.Set(GameManager.Instance.GetComponent<GlobalGameSettingsMB>(), "_weaponDebugSlide", weaponDebug);
            if (pickup.HasValue) Placeholders.Set(GameManager.Instance.GetComponent<GlobalGameSettingsMB>(), "_pickupScheme", pickup.Value);
            Placeholders.Set(GameManager.Instance.GetComponent<GlobalGameSettingsMB>(), "_grabActionAutoThrow", autoThrow);
            Placeholders.Set(GameManager.Instance.GetComponent<GlobalGameSettingsMB>(), "_armour", armour);
            if (scene != null) TestScenes.Start(scene);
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
                    At(frame, () => Pad(parts[2], InputManager.DetachDevice));
                    break;
                case "click":
                    At(frame, () => MenuScene.Click(parts[2], parts.Length > 3 ? float.Parse(parts[3], CultureInfo.InvariantCulture) : 0f));
                    break;
                case "setting":
                    At(frame, () => MenuScene.Setting(parts[2], parts[3]));
                    break;
                case "item":
                case "pull":
                    At(frame, () => ItemScene.Do(parts));
                    break;
                case "hit":
                case "fall":
                case "coin":
                case "enter":
                    At(frame, () => PhysicsScene.Do(parts));
                    break;
                case "attach":
                    At(frame, () => Pad(parts[2], InputManager.AttachDevice));
                    break;
                case "press":
                    Hold(frame, parts, 3, 1f, parts.Length > 4 ? int.Parse(parts[4]) : 5);
                    break;
                case "stick":
                    Hold(frame, parts, 3, float.Parse(parts[4], CultureInfo.InvariantCulture), parts.Length > 5 ? int.Parse(parts[5]) : 5);
                    break;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(parts[2], out key))
                    {
                        Console.WriteLine("host: no key " + parts[2] + "; " + spec + " skipped");
                        break;
                    }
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

        /// <summary>
        /// A pad holds a control; when it lets go of a stick, where its character goes and faces is printed.
        /// </summary>
        void Hold(int frame, string[] parts, int controlIndex, float value, int frames)
        {
            InputControlType control;
            if (!Enum.TryParse(parts[controlIndex], out control))
            {
                Console.WriteLine("host: no control " + parts[controlIndex] + "; " + string.Join(":", parts) + " skipped");
                return;
            }
            At(frame, () => Pad(parts[2], pad => pad.SetControl(control, value)));
            At(frame + frames, () => Pad(parts[2], pad =>
            {
                pad.SetControl(control, 0f);
                if (control.ToString().Contains("Stick"))
                {
                    PlayWatch.Moved(HostGame.Player(parts[2]));
                }
            }, false));
        }

        static void Pad(string number, Action<InputDevice> action, bool say = true)
        {
            var pad = HostGame.Pad(number);
            if (pad != null)
            {
                action(pad);
            }
            else if (say)
            {
                Console.WriteLine("host: no pad " + number);
            }
        }
    }
}
