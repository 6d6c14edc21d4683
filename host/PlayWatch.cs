using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Prints what the players see change and what the game computes, once the game has made its
    /// player manager: joins and spawns, the damage a character takes (amount, body part, health;
    /// burning is summed once a second), the heat of held items (Normal, Hot, Fire), deaths and the lives left, kills credited, coins, who
    /// wears the crown, each player's colour and tribe mask, the blood shed, the awards at the results, each pad's
    /// rumble, the tutorial hints shown and hidden, the camera mode, the frames of the shadow
    /// recording the pause menu plays, a character's velocity and facing when its pad has moved
    /// it, the damage a struck level object takes, the wood chips a struck wooden wall throws, and the level's roofs, sportsball score and
    /// capture-the-flag banners. States are printed when they change.
    /// </summary>
    public static class PlayWatch
    {
        static AbstractPlayerManager _players;
        static readonly Dictionary<string, string> Shown = new Dictionary<string, string>();
        static readonly Dictionary<IPlayerController, float> Burnt = new Dictionary<IPlayerController, float>();
        static readonly HashSet<DamageReceiver> Struck = new HashSet<DamageReceiver>();
        static readonly HashSet<IUsableItemController> Heated = new HashSet<IUsableItemController>();
        static Texture2D _gifFrame;
        static BaseLevelViewRefMB _level;
        static GameObject[] _roofs;
        static int _gifFrames;

        public static void Watch()
        {
            var players = GameManager.Instance == null ? null : GameManager.Instance.MyPlayerManager;
            if (players == null)
            {
                return;
            }
            if (players != _players)
            {
                _players = players;
                Shown.Clear();
                Burnt.Clear();
                players.WhenNewPlayer.Subscribe(Join);
            }
            for (int i = 0; i < HostGame.Pads.Count; i++)
            {
                var pad = HostGame.Pads[i];
                bool on = pad.LeftMotor > 0f || pad.RightMotor > 0f;
                Show("rumble " + i, on.ToString(), "pad " + (i + 1) + (on ? " rumbles (" + pad.LeftMotor.ToString("0.00", CultureInfo.InvariantCulture) + ", " + pad.RightMotor.ToString("0.00", CultureInfo.InvariantCulture) + ")" : " stops rumbling"), false.ToString());
            }
            string crown = "";
            foreach (var player in players.GetPlayerList())
            {
                var name = "player " + player.Id;
                var hint = Hint(player);
                Show(name + " hint", hint, name + "'s hint " + (hint == "None" ? "hides" : "shows " + hint), "None");
                var character = player.Character;
                if (character == null || character.MyGameObject == null)
                {
                    continue;
                }
                if (character.MyGameObject.GetComponentInChildren<CrownModel>() != null)
                {
                    crown = name;
                }
                var looks = player.VisualOption.Name + (character.MyGameObject.GetComponentInChildren<TribeMaskControllerMB>() != null ? " with a tribe mask" : "");
                Show(name + " looks", looks, name + " is " + looks);
                var dump = ResourceDumpMB.Instance;
                var awards = string.Join(", ", character.MyTransform.Cast<Transform>().Select(t => t.name)
                    .Where(n => n == dump.SkullPrefab.name + "(Clone)" || n == dump.CrownStaticPrefab.name + "(Clone)").Select(n => n.Replace("Prefab(Clone)", "")));
                Show(name + " awards", awards, name + " is awarded " + awards, "");
                float burnt;
                if (Time.frameCount % 60 == 0 && Burnt.TryGetValue(player, out burnt) && burnt > 0f)
                {
                    Burnt[player] = 0f;
                    Console.WriteLine("host: " + name + "'s character burns for " + F(burnt) + " damage, health " + F(character.Statistics.Health));
                }
            }
            Show("crown", crown, crown == "" ? "nobody wears the crown" : crown + " wears the crown", "");
            var cameras = GameManager.Instance.MyCameraModeManager;
            var mode = cameras == null ? null : Placeholders.Get<ICameraMode>(cameras, "_currentMode");
            if (mode != null)
            {
                Show("camera", mode.Name, "camera mode " + mode.Name);
            }
            var blood = GameManager.Instance.transform.Find("Blood");
            var shed = blood == null ? "" : string.Join(", ", blood.Cast<Transform>().Where(x => x.name.EndsWith("_Active") && x.childCount > 0).Select(x => x.childCount + " " + x.name.Replace("_Active", "").ToLowerInvariant()));
            Show("blood", shed, shed == "" ? "no blood" : "blood: " + shed, "");
            var wood = ResourceDumpMB.Instance.MaterialTools.WoodParticles;
            Show("wood", wood.isPlaying ? wood.transform.position.ToString() : "", "wood chips fly at " + wood.transform.position, "");
            Level();
            ShadowRecording();
        }

        /// <summary>
        /// What the level shows: its roofs, the sportsball score, the keep's progress banners.
        /// </summary>
        static void Level()
        {
            if (_level == null)
            {
                _level = UnityEngine.Object.FindObjectOfType<BaseLevelViewRefMB>();
                _roofs = _level == null ? new GameObject[0] : _level.GetComponentsInChildren<HideRoofCharacterTrigger>().Select(x => Placeholders.Get<GameObject>(x, "_roof")).ToArray();
            }
            foreach (var roof in _roofs)
            {
                Show("roof " + roof.name, roof.activeSelf.ToString(), "the " + roof.name + (roof.activeSelf ? " shows" : " hides"), true.ToString());
            }
            var sportsball = _level as SportsballLevelViewRefMB;
            if (sportsball != null)
            {
                var score = string.Join(" : ", new[] { sportsball.ScoreLeftRef.text, sportsball.ScoreRightRef.text }.Select(x => x == "" ? "0" : x));
                Show("score", score, "score " + score, "0 : 0");
            }
            var keep = _level as CaptureTheFlagLevelViewRefMB;
            if (keep != null)
            {
                var banners = "attackers' banner " + (int)(keep.ProgressAttackingRef.Progress * 10f) * 10 + "%, defenders' " + (int)(keep.ProgressDefendingRef.Progress * 10f) * 10 + "%";
                Show("banners", banners, banners, "attackers' banner 0%, defenders' 0%");
            }
        }

        /// <summary>
        /// Prints the line when the state under that key changes; a first state that is the rest
        /// state is not printed.
        /// </summary>
        static void Show(string key, string state, string line, string rest = null)
        {
            string last;
            if (!Shown.TryGetValue(key, out last))
            {
                last = rest;
            }
            if (state != last)
            {
                Shown[key] = state;
                Console.WriteLine("host: " + line);
            }
        }

        static void Join(IPlayerController player)
        {
            var name = "player " + player.Id;
            Console.WriteLine("host: " + name + " joined (" + (player.IsHuman ? "human" : "bot") + ")");
            player.WhenCharacterSpawn.Subscribe(p =>
            {
                var character = p.Character;
                Console.WriteLine("host: " + name + " character spawned at " + character.MyTransform.position);
                if (!(character is CharacterControllerStandard))
                {
                    // A statue in the results.
                    return;
                }
                PhysicsScene.Land(character);
                character.WhenDamageTaken.Subscribe(x => Damage(p, x.Damage));
                character.WhenDeath.Subscribe(x => Console.WriteLine("host: " + name + "'s character dies" + (Locator.GameState.UsingLives ? ", " + p.Statistics.Lives + " lives left" : "")));
                character.WhenWalletUpdated.Subscribe(x => Console.WriteLine("host: " + name + " has " + x.Value + " coins"));
                character.WhenItemSet.Subscribe(item =>
                {
                    if (Heated.Add(item))
                    {
                        item.MaterialState.WhenKillStreakStateSet.Subscribe(x => Console.WriteLine("host: " + item.MyGameObject.name + " turns " + x));
                    }
                });
            });
            player.Statistics.WhenKillStreak.Subscribe(streak =>
            {
                if (streak > 0)
                {
                    Console.WriteLine("host: " + name + " is credited a kill (" + player.Statistics.KillTotal + " in all, streak " + streak + ")");
                }
            });
        }

        /// <summary>
        /// A blow (a hit with a collision) is printed at once with the body part it struck; fire
        /// damage comes every frame and is summed.
        /// </summary>
        static void Damage(IPlayerController player, IDamageInfo info)
        {
            if (info.Collision == null)
            {
                float burnt;
                Burnt.TryGetValue(player, out burnt);
                Burnt[player] = burnt + info.Damage;
                return;
            }
            var collider = info.Collision.collider;
            var locations = collider.GetComponentInParent<CharacterBodyLocationViewRefMB>();
            var part = locations == null ? null : PhysicsScene.BodyParts(locations).FirstOrDefault(x => x.Value == collider.transform).Key;
            Console.WriteLine("host: player " + player.Id + "'s character takes " + F(info.Damage) + " damage on " + (part ?? collider.name) + ", health " + F(player.Character.Statistics.Health));
        }

        /// <summary>
        /// The hint bubble's button shown to the player (TutorialInputType), None when hidden.
        /// </summary>
        static string Hint(IPlayerController player)
        {
            object tutorial = Placeholders.Get<object>(player, "Tutorial");
            foreach (var field in new[] { "_view", "_visual", "_shownInput" })
            {
                tutorial = tutorial == null ? null : Placeholders.Get<object>(tutorial, field);
            }
            return tutorial == null ? "None" : tutorial.ToString();
        }

        /// <summary>
        /// Each frame of the shadow recording shown in the open pause menu.
        /// </summary>
        static void ShadowRecording()
        {
            var pause = Locator.GameState != null && Locator.GameState.MenuOpenPause ? UnityEngine.Object.FindObjectOfType<PauseMenuView>() : null;
            var display = pause == null ? null : Placeholders.Get<Renderer>(pause, "_gifTestDisplay");
            var frame = display == null || !display.gameObject.activeInHierarchy ? null : display.material.mainTexture as Texture2D;
            if (frame == null)
            {
                _gifFrames = 0;
            }
            else if (frame != _gifFrame)
            {
                _gifFrames++;
                Console.WriteLine("host: pause menu shows shadow recording frame " + _gifFrames + " (" + frame.width + "x" + frame.height + ")");
            }
            _gifFrame = frame;
        }

        /// <summary>
        /// Where the pad's character goes and faces, once the pad has moved it.
        /// </summary>
        public static void Moved(IPlayerController player)
        {
            if (player != null && player.Character != null && player.Character.MyGameObject != null)
            {
                Console.WriteLine("host: player " + player.Id + "'s character moves at " + player.Character.MyRigidbody.velocity + ", facing " + player.Character.MyTransform.forward);
            }
        }

        /// <summary>
        /// Prints the damage the level object's parts take from now on.
        /// </summary>
        public static void WatchObject(GameObject body)
        {
            foreach (var receiver in body.GetComponentsInChildren<DamageReceiver>())
            {
                if (Struck.Add(receiver))
                {
                    var part = receiver.name;
                    receiver.WhenDamageReceived.Subscribe(x => Console.WriteLine("host: " + part + " takes " + F(x.Damage) + " damage"));
                }
            }
        }

        static string F(float value)
        {
            return value.ToString("0.0", CultureInfo.InvariantCulture);
        }
    }
}
