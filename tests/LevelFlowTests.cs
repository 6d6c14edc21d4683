using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelFlowTests : GameTest
    {
        static SwordyLevels Current { get { return GameManager.Instance.MyLevelManager.Current.Name; } }

        static AbstractPlayerManager Players { get { return GameManager.Instance.MyPlayerManager; } }

        /// <summary>
        /// Starts the game on the level and joins the pads, each pressing A, then lets the characters spawn.
        /// </summary>
        static void StartWithPads(SwordyLevels? level, int pads, params string[] events)
        {
            HostGame.Start(level);
            var script = new Script();
            for (int i = 1; i <= pads; i++)
            {
                script.Add(i * 20 + ":pad");
                script.Add(i * 20 + 5 + ":press:" + i + ":Action1:1");
            }
            foreach (var e in events)
            {
                script.Add(e);
            }
            script.Run(400);
        }

        static void Run(params string[] events)
        {
            var script = new Script();
            foreach (var e in events)
            {
                script.Add(e);
            }
            script.Run(events.Select(e => int.Parse(e.Split(':')[0])).DefaultIfEmpty(0).Max() + 300);
        }

        static void Kill(IPlayerController player)
        {
            player.Character.InstantKill();
        }

        [Fact]
        public void BootLoadsTheGamesFirstLevel()
        {
            HostGame.Start(null);
            HostGame.Run(60);
            Assert.Equal(SwordyLevels.ForrestCamp, Current);
            Assert.Empty(Exceptions);
        }

        static T Field<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
            }
            return default(T);
        }

        static GlobalGameSettingsMB Settings { get { return GameManager.Instance.GetComponent<GlobalGameSettingsMB>(); } }

        /// <summary>
        /// Kills player 1 (the second to join) until the match is over.
        /// </summary>
        static void KillSecondPlayerOut()
        {
            var loser = Players.GetPlayer(1);
            for (int i = 0; i < 6 && Locator.GameState.CharacterDamageEnabled; i++)
            {
                if (loser.Character != null)
                {
                    Kill(loser);
                }
                HostGame.Run(300);
            }
        }

        [Fact]
        public void EscapeOpensTheSystemMenuThroughTheFrameDriver()
        {
            StartWithPads(SwordyLevels.OctopusArena, 1);
            Run("10:key:Escape");
            Assert.True(Locator.GameState.MenuOpenSystem);
        }

        [Fact]
        public void PauseMenuRestartRemovesEveryPlayerAndReloadsTheLevel()
        {
            StartWithPads(SwordyLevels.OctopusArena, 2, "300:press:1:Start");
            Assert.True(Locator.GameState.MenuOpenPause);
            Field<UnityEngine.UI.Button>(Object.FindObjectOfType<PauseMenuView>(), "_buttonRestart").Select();
            Run("10:press:1:Action1");
            Assert.Equal(0, Players.Count);
            Assert.Equal(SwordyLevels.OctopusArena, Current);
            Assert.False(Locator.GameState.MenuOpenPause);
        }

        [Fact]
        public void DebugResetKeyRemovesEveryPlayerAndReloadsTheLevel()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            Settings.DebugKeyboardCommands = true;
            StartWithPadsAfterStart(2);
            Run("10:key:F4");
            Assert.Equal(0, Players.Count);
            Assert.Equal(SwordyLevels.OctopusArena, Current);
            Assert.NotNull(Object.FindObjectOfType<DeathmatchLevelViewRefMB>());
        }

        static void StartWithPadsAfterStart(int pads)
        {
            var script = new Script();
            for (int i = 1; i <= pads; i++)
            {
                script.Add(i * 20 + ":pad");
                script.Add(i * 20 + 5 + ":press:" + i + ":Action1:1");
            }
            script.Run(400);
        }

        [Fact]
        public void LastManStandingWinThenStartGoesToTheMap()
        {
            StartWithPads(SwordyLevels.OctopusArena, 2);
            KillSecondPlayerOut();
            Assert.False(Locator.GameState.CharacterDamageEnabled);
            Assert.Equal(0, Players.GetPlayer(1).Statistics.Lives);
            // The first Start shows the pause menu too, which freezes the way out; the second closes it.
            Run("10:press:1:Start", "30:press:1:Start");
            Assert.Equal(SwordyLevels.OverworldMap, Current);
            Assert.Equal(2, Players.Count);
        }

        [Fact]
        public void RematchKeepsTheArenaAndThePlayers()
        {
            StartWithPads(SwordyLevels.OctopusArena, 2);
            KillSecondPlayerOut();
            HostGame.Run(900);
            Assert.True(SwordyCanvas.Instance.EndOfMatchMenuView.gameObject.activeInHierarchy);
            Assert.Equal(0, Players.GetPlayer(1).Statistics.Lives);
            Run("10:press:1:Action1");
            Assert.Equal(SwordyLevels.OctopusArena, Current);
            Assert.Equal(2, Players.Count);
            Assert.True(Locator.GameState.CharacterDamageEnabled);
            Assert.Equal(Players.GetPlayer(0).Statistics.Lives, Players.GetPlayer(1).Statistics.Lives);
        }

        [Fact]
        public void SettingsResetRequestReloadsTheLevelScene()
        {
            StartWithPads(SwordyLevels.OctopusArena, 1);
            var view = Object.FindObjectOfType<DeathmatchLevelViewRefMB>();
            Field<GameSettingsViewModel>(GameManager.Instance, "_settingsVm").ResetLevel();
            HostGame.Run(1);
            Assert.True(view == null);
            Assert.Equal("OctopusArena", Application.loadedLevelName);
        }

        [Fact]
        public void NoInputForAWhilePlaysAVideoAndAKeyReturnsToTheGame()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            var first = GameManager.Instance;
            HostGame.Run((int)(GameConfig.NoInputTimeout * 60) + 60);
            Assert.StartsWith("Video_", Application.loadedLevelName);
            Assert.True(first == null);
            Run("10:key:Space");
            Assert.NotNull(GameManager.Instance);
            Assert.Equal(SwordyLevels.ForrestCamp, Current);
        }

        [Fact]
        public void OpeningALevelSceneDirectlyLoadsBase()
        {
            HostGame.Start(null, "OctopusArena");
            Assert.True(GameManager.Instance == null);
            HostGame.Run(60);
            Assert.NotNull(GameManager.Instance);
            Assert.Equal(SwordyLevels.ForrestCamp, Current);
        }

        [Fact]
        public void MapMovesBetweenFlagsChangesModeAndPicksALevel()
        {
            StartWithPads(SwordyLevels.OverworldMap, 1);
            Assert.Equal(DeathmatchType.MostKills, Locator.GameState.DeathmatchType);
            Run("10:press:1:RightBumper", "40:stick:1:LeftStickUp:0.7", "40:stick:1:LeftStickRight:0.7", "80:press:1:Action1");
            Assert.Equal(DeathmatchType.LastManStanding, Locator.GameState.DeathmatchType);
            Assert.Equal(SwordyLevels.WhitePeakArena, Current);
            Assert.NotNull(Players.GetPlayer(0).Character);
        }

        [Fact]
        public void MostKillsFromTheMapIsWonOnTheKillTarget()
        {
            StartWithPads(SwordyLevels.OverworldMap, 2, "300:press:1:Action1");
            HostGame.Run(300);
            Assert.Equal(DeathmatchType.MostKills, Locator.GameState.DeathmatchType);
            Assert.Equal(SwordyLevels.OctopusArena, Current);
            var killer = Players.GetPlayer(0);
            var victim = Players.GetPlayer(1);
            for (int i = 0; i < 8 && Locator.GameState.CharacterDamageEnabled; i++)
            {
                if (victim.Character != null)
                {
                    victim.Character.Statistics.Die(new DamageInfo(new[] { killer.Id }, 100f, 0f, 0f, null, null));
                }
                HostGame.Run(300);
            }
            Assert.False(Locator.GameState.CharacterDamageEnabled);
        }

        [Fact]
        public void CampMapTriggerGoesToTheMap()
        {
            StartWithPads(null, 1);
            Assert.Equal(SwordyLevels.ForrestCamp, Current);
            var io = Players.GetPlayer(0).Character.MyGameObject.GetComponentInChildren<CharacterIO>();
            var trigger = Field<TriggerController>(Object.FindObjectOfType<CampLevelViewRefMB>(), "_mapTriggerRef");
            trigger.SendMessage("OnTriggerEnter", io.GetComponent<Collider>());
            HostGame.Run(120);
            Assert.Equal(SwordyLevels.OverworldMap, Current);
        }

        [Fact]
        public void TestLevelColourPadRecoloursThePlayer()
        {
            StartWithPads(SwordyLevels.TestLevel, 1);
            var player = Players.GetPlayer(0);
            var pad = Object.FindObjectOfType<TestLevelViewRefMB>().ColorChangeTriggerBlue;
            pad.SendMessage("OnTriggerEnter", player.Character.MyGameObject.GetComponent<Collider>());
            Assert.Equal(CharacterVisualOptions.Blue, player.VisualOption.Name);
        }

        [Fact]
        public void HordeSpawnsDronesAndTheirDeathsWinTheMatch()
        {
            StartWithPads(SwordyLevels.LudusHorde, 1);
            var drones = HordeManager.instance.ActiveAgentList.ToList();
            Assert.NotEmpty(drones);
            foreach (var drone in drones)
            {
                drone.HandleDeath(null);
            }
            Run("10:press:1:Start", "30:press:1:Start");
            Assert.Equal(SwordyLevels.OverworldMap, Current);
        }

        [Fact]
        public void ExpoModeShowsTheControlsThenPlaysThenMovesToTheNextArena()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            Placeholders.Set(Settings, "_expoMode", true);
            StartWithPadsAfterStart(2);
            Assert.Null(Players.GetPlayer(0).Character);
            Run("10:press:1:Start");
            // The souls wait on the controls menu, then fly to their platforms and spawn.
            Assert.NotNull(Players.GetPlayer(1).Character.MyGameObject);
            KillSecondPlayerOut();
            Run("10:press:1:Start", "30:press:1:Start");
            Assert.Equal(SwordyLevels.WhitePeakArena, Current);
            Assert.Equal(0, Players.Count);
        }

        [Fact]
        public void SportsballTeamsThenStartThenThreeGoalsWin()
        {
            StartWithPads(SwordyLevels.ForrestSportsball, 2);
            var view = Object.FindObjectOfType<SportsballLevelViewRefMB>();
            var left = Players.GetPlayer(0).Character.MyGameObject;
            view.TeamTriggerLeftRef.SendMessage("OnTriggerEnter", left.GetComponent<Collider>());
            view.TeamTriggerRightRef.SendMessage("OnTriggerEnter", Players.GetPlayer(1).Character.MyGameObject.GetComponent<Collider>());
            Assert.NotNull(left.GetComponentInChildren<TribeMaskControllerMB>());
            // Start opens the pause menu too; the second press closes it.
            Run("10:press:1:Start", "30:press:1:Start");
            Assert.True(view.BallRef.gameObject.activeSelf);
            // The ball crosses the right goal's line three times, from its negative side.
            var ball = view.BallRef.GetComponent<Collider>();
            var goal = view.GoalRightRef.transform;
            for (int i = 0; i < 3; i++)
            {
                ball.transform.position = goal.position + Vector3.left * 0.5f;
                goal.SendMessage("OnTriggerEnter", ball);
                HostGame.Run(2);
                ball.transform.position = goal.position + Vector3.right * 2f;
                HostGame.Run(2);
            }
            Assert.Equal("3", view.ScoreLeftRef.text);
            HostGame.Run(300);
            Assert.Equal(SwordyLevels.OverworldMap, Current);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void CaptureTheFlagAttackerCarriesTheFlagToTheBaseAndHoldsItToWin()
        {
            StartWithPads(SwordyLevels.KeepArena, 2);
            var view = Object.FindObjectOfType<CaptureTheFlagLevelViewRefMB>();
            var attacker = Players.GetPlayer(0).Character;
            var io = attacker.MyGameObject.GetComponentInChildren<CharacterIO>().GetComponent<Collider>();
            view.FlagRef.transform.position = attacker.MyTransform.position + Vector3.forward;
            view.FlagWeaponRef.PickupTrigger.SendMessage("OnTriggerEnter", io);
            Run("0:press:1:RightBumper:10");
            Assert.Equal(ItemType.Stick, attacker.ItemRight.MyItemType);
            // Carried into the delivery base and dropped there.
            view.FlagDeliveryRef.TriggerRef.SendMessage("OnTriggerEnter", view.FlagRef.IO.GetComponent<Collider>());
            Run("0:press:1:RightBumper:10");
            Assert.Equal(ItemType.Fist, attacker.ItemRight.MyItemType);
            Assert.NotEqual(Color.green, view.CentralColorTorchesRef[0].Color);
            HostGame.Run((int)(view.WinTimeAttackingRef * 60));
            Assert.Equal(SwordyLevels.OverworldMap, Current);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void EachDeathmatchArenaSpawnsTwoPlayersAndItsZonesWeaponPacks()
        {
            var arenas = new[]
            {
                SwordyLevels.OctopusArena, SwordyLevels.BlackPeakArena, SwordyLevels.WhitePeakArena, SwordyLevels.LudusDeathmatch,
                SwordyLevels.GuardiansArena, SwordyLevels.UndergroundArena, SwordyLevels.DesertRuinArena, SwordyLevels.OasisFallsArena,
            };
            foreach (var arena in arenas)
            {
                StartWithPads(arena, 2);
                Assert.Equal(arena, Current);
                Assert.NotNull(Players.GetPlayer(0).Character.MyGameObject);
                Assert.NotNull(Players.GetPlayer(1).Character.MyGameObject);
                // The arenas' own zones lay out weapon packs; the plain deathmatch zone has none.
                var zone = Object.FindObjectOfType<DeathmatchLevelViewRefMB>().StandardLevelZoneRef;
                var packs = Object.FindObjectsOfType<Transform>().Count(t => t.name == "WeaponPack");
                Assert.True(zone.GetType() == typeof(DeathmatchZone) ? packs == 0 : packs >= 3, arena + ": " + packs + " packs");
            }
            Assert.Empty(Exceptions);
        }
    }
}
