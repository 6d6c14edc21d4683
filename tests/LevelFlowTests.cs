/*
 * Drives the running game through scripted event strings of the form "frame:kind:pad:target…",
 * then checks where the level manager has landed, who is still joined and what the game state
 * says. Each test starts the host on a level, joins pads, runs events for a number of frames, and
 * only then asserts, so each assertion sees the state after the whole script. Current reads the
 * level manager's current level name, and Run sizes the frame count from the script. As GameTest
 * subclasses, every test gets its own prefs file and its logged exceptions collected, and the
 * engine is reset after it.
 */
using System.Linq;
using Host;
using UniRx;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelFlowTests : GameTest
    {
        /// <summary>
        /// Reads GameManager.Instance on each call, so it follows whatever game object exists after
        /// a reload; it throws if there is none.
        /// </summary>
        static SwordyLevels Current { get { return GameManager.Instance.MyLevelManager.Current.Name; } }

        /// <summary>
        /// Runs the scripted events and 300 frames past the last.
        /// </summary>
        static void Run(params string[] events)
        {
            // The first colon field of each event is its frame; the latest frame plus 300 is run,
            // or 300 when no events are given. Example: "10:press:1:Start" and "30:press:1:Start"
            // run 330 frames. A first field that is not an integer makes int.Parse throw.
            Play.Run(events.Select(e => int.Parse(e.Split(':')[0])).DefaultIfEmpty(0).Max() + 300, events);
        }

        [Fact]
        public void LastManStandingWinThenStartGoesToTheMap()
        {
            Play.Start(SwordyLevels.OctopusArena, 2, first: 20, press: 5, hold: 1);
            // Player 1 (the second to join) is killed until the match is over.
            Play.KillOut(2, 300, () => !Locator.GameState.CharacterDamageEnabled, 6);
            // Damage switched off is what marks the match as over here.
            Assert.False(Locator.GameState.CharacterDamageEnabled);
            // The loser, the second player, has used every life.
            Assert.Equal(0, Play.Player(1).Statistics.Lives);
            // The first Start shows the pause menu too, which freezes the way out; the second closes it.
            Run("10:press:1:Start", "30:press:1:Start");
            // After the second Start the level manager has moved on to the map.
            Assert.Equal(SwordyLevels.OverworldMap, Current);
            // Both players stay joined across the move to the map.
            Assert.Equal(2, Play.Players.Count);
        }

        [Fact]
        public void DevConsoleResetLevelRunsTheLevelAgainAndPlayersRejoin()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            Placeholders.Set(Play.Settings, "_devConsole", true);
            Play.JoinPads(1, first: 20, press: 5, hold: 1);
            var view = Object.FindObjectOfType<DeathmatchLevelViewRefMB>();
            // BackQuote opens the dev console, whose ResetLevel button is clicked 10 frames later;
            // Run then plays 310 frames in all.
            Run("0:key:BackQuote", "10:click:ResetLevel");
            // Unity's == treats a destroyed object as null, so this checks that the old level view
            // was torn down; Assert.Null would still see the C# reference.
            Assert.True(view == null);
            Assert.Equal(SwordyLevels.OctopusArena, Current);
            // A reset drops every player, so pad 1 has to press Action1 to join again.
            Assert.Equal(0, Play.Players.Count);
            Run("0:press:1:Action1");
            Assert.True(Play.Player(0).Character.Statistics.Alive);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void NoInputForAWhilePlaysAVideoAndAKeyReturnsToTheGame()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            var first = GameManager.Instance;
            // The timeout is in seconds and the host steps 60 frames a second; 60 more frames
            // leave time for the video scene to load. A 30 s timeout, for example, would give 1860
            // frames.
            HostGame.Run((int)(GameConfig.NoInputTimeout * 60) + 60);
            Assert.StartsWith("Video_", Application.loadedLevelName);
            // The game's manager was destroyed with its scene when the video took over.
            Assert.True(first == null);
            Run("10:key:Space");
            Assert.NotNull(GameManager.Instance);
            // The game that comes back is a fresh one that starts at the camp, not at the arena it
            // left.
            Assert.Equal(SwordyLevels.ForrestCamp, Current);
        }

        [Fact]
        public void MapMovesBetweenFlagsChangesModeAndPicksALevel()
        {
            Play.Start(SwordyLevels.OverworldMap, 1, first: 20, press: 5, hold: 1);
            Assert.Equal(DeathmatchType.MostKills, Locator.GameState.DeathmatchType);
            // RightBumper at frame 10 changes the mode; at frame 40 the stick is pushed up and
            // right at 0.7 towards a flag, and Action1 at frame 80 picks that flag's level; 380
            // frames are run in all.
            Run("10:press:1:RightBumper", "40:stick:1:LeftStickUp:0.7", "40:stick:1:LeftStickRight:0.7", "80:press:1:Action1");
            Assert.Equal(DeathmatchType.LastManStanding, Locator.GameState.DeathmatchType);
            Assert.Equal(SwordyLevels.WhitePeakArena, Current);
            Assert.NotNull(Play.Player(0).Character);
        }

        [Fact]
        public void CampMapTriggerGoesToTheMap()
        {
            // A null level starts the default, which the next line expects to be the camp.
            Play.Start(null, 1, first: 20, press: 5, hold: 1);
            Assert.Equal(SwordyLevels.ForrestCamp, Current);
            // This uses Play.Run with a fixed 120 frames, not the local Run with its 300-frame
            // tail.
            Play.Run(120, "0:enter:1:MapTrigger");
            Assert.Equal(SwordyLevels.OverworldMap, Current);
        }

        [Fact]
        public void TestLevelColourPadRecoloursThePlayer()
        {
            Play.Start(SwordyLevels.TestLevel, 1, first: 20, press: 5, hold: 1);
            Play.Run(1, "0:enter:1:ColorChangeTriggerBlue");
            Assert.Equal(CharacterVisualOptions.Blue, Play.Player(0).VisualOption.Name);
        }

        [Fact]
        public void TestLevelColourPadHeldByAnotherPlayerLeavesTheOwnColourTaken()
        {
            Play.Start(SwordyLevels.TestLevel, 2, first: 20, press: 5, hold: 1);
            var own = Play.Player(0).VisualOption.Name;
            // The pad is chosen to differ from player 0's own colour, so any change of colour can
            // be seen.
            var pad = own == CharacterVisualOptions.Blue ? CharacterVisualOptions.Green : CharacterVisualOptions.Blue;
            // Pad 2 takes the pad at frame 0; pad 1 walks onto the same pad at frame 25, after it
            // is already held.
            Play.Run(30, "0:enter:2:ColorChangeTrigger" + pad, "25:enter:1:ColorChangeTrigger" + pad);
            Assert.Equal(pad, Play.Player(1).VisualOption.Name);
            Assert.Equal(own, Play.Player(0).VisualOption.Name);
            // Player 0's colour is still taken: the pool does not offer it to anyone else.
            Assert.Null(Play.Players.VisualOptions.GetIfAvailable(own));
        }

        [Fact]
        public void ExpoModeShowsTheControlsThenPlaysThenMovesToTheNextArena()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            // Expo mode is switched on through its private field before any pad joins.
            Placeholders.Set(Play.Settings, "_expoMode", true);
            Play.JoinPads(2, first: 20, press: 5, hold: 1);
            // In expo mode, joining alone gives no character; Start is needed first.
            Assert.Null(Play.Player(0).Character);
            Run("10:press:1:Start");
            // The souls wait on the controls menu, then fly to their platforms and spawn.
            Assert.NotNull(Play.Player(1).Character.MyGameObject);
            // Player 1 (the second to join) is killed until the match is over.
            Play.KillOut(2, 300, () => !Locator.GameState.CharacterDamageEnabled, 6);
            // After the match, two Start presses take the game to the next arena rather than the
            // map, with every player dropped.
            Run("10:press:1:Start", "30:press:1:Start");
            Assert.Equal(SwordyLevels.WhitePeakArena, Current);
            Assert.Equal(0, Play.Players.Count);
        }

        [Fact]
        public void SportsballTeamsThenStartThenThreeGoalsWin()
        {
            Play.Start(SwordyLevels.ForrestSportsball, 2, first: 20, press: 5, hold: 1);
            var view = Object.FindObjectOfType<SportsballLevelViewRefMB>();
            // Pad 1 enters the left team trigger and pad 2 the right one, both in the same frame.
            Play.Run(1, "0:enter:1:TeamTriggerLeft", "0:enter:2:TeamTriggerRight");
            Assert.NotNull(Play.Player(0).Character.MyGameObject.GetComponentInChildren<TribeMaskControllerMB>());
            // Start opens the pause menu too; the second press closes it.
            Run("10:press:1:Start", "30:press:1:Start");
            // The ball shows only once the match has started.
            Assert.True(view.BallRef.gameObject.activeSelf);
            // The ball goes into the right goal three times.
            Play.Run(10, "0:enter:Ball:GoalRight", "3:enter:Ball:GoalRight", "6:enter:Ball:GoalRight");
            // Goals in the right goal count for the left team, so the left score reads 3.
            Assert.Equal("3", view.ScoreLeftRef.text);
            HostGame.Run(300);
            Assert.Equal(SwordyLevels.OverworldMap, Current);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void CaptureTheFlagAttackerCarriesTheFlagToTheBaseAndHoldsItToWin()
        {
            Play.Start(SwordyLevels.KeepArena, 2, first: 20, press: 5, hold: 1);
            var view = Object.FindObjectOfType<CaptureTheFlagLevelViewRefMB>();
            var attacker = Play.Player(0).Character;
            // Entering the flag's trigger and pressing RightBumper picks the flag up; it shows as
            // a Stick in the right hand.
            Run("0:enter:1:Flag", "0:press:1:RightBumper:10");
            Assert.Equal(ItemType.Stick, attacker.ItemRight.MyItemType);
            // Carried into the delivery base and dropped there.
            Run("0:enter:1:FlagDelivery", "0:press:1:RightBumper:10");
            // Dropped in the base, the flag leaves the hand with only a fist.
            Assert.Equal(ItemType.Fist, attacker.ItemRight.MyItemType);
            Assert.NotEqual(Color.green, view.CentralColorTorchesRef[0].Color);
            // The view's win time is in seconds, so it is turned into frames at 60 a second.
            HostGame.Run((int)(view.WinTimeAttackingRef * 60));
            Assert.Equal(SwordyLevels.OverworldMap, Current);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void AfterAKeepRematchStartOnTheWinScreenCompletesTheLevelOnce()
        {
            Play.Start(SwordyLevels.KeepArena, 1, first: 20, press: 5, hold: 1);
            // The rematch reset runs first, so the counter below subscribes to the level as it is
            // after the rematch.
            GameManager.Instance.RematchResetLevel();
            HostGame.Run(120);
            int completions = 0;
            GameManager.Instance.MyLevelManager.Current.WhenComplete.Subscribe(l => completions++);
            // The win screen is reached through its private field and shown directly for player 0.
            Play.Field<WinScreen>(GameManager.Instance, "_winScreen").ShowWinScreen(Play.Player(0));
            Play.Run(10, "0:press:1:Start");
            // One Start press must complete the level exactly once, not once for each rematch.
            Assert.Equal(1, completions);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void KeepBannerSetOnceToFullProgressReachesItsEnd()
        {
            Play.Start(SwordyLevels.KeepArena, 1, first: 20, press: 5, hold: 1);
            var banner = Object.FindObjectOfType<CaptureTheFlagLevelViewRefMB>().ProgressAttackingRef;
            // Progress is set only once, and the banner must still travel the whole way over 400
            // frames.
            banner.SetProgress(1f);
            HostGame.Run(400);
            // Within 0.01 units of the end marker counts as having arrived.
            Assert.True((banner.ProgressObject.position - banner.End.position).magnitude < 0.01f);
            Assert.Empty(Exceptions);
        }

        /// <summary>
        /// An arena of each zone class but Octopus's (StartTests, ItemTests): the arenas' own zones
        /// lay out their weapon packs, the plain deathmatch zone none.
        /// </summary>
        [Fact]
        public void EachDeathmatchZoneSpawnsTwoPlayersAndLaysOutItsWeaponPacks()
        {
            // Each arena is paired with the number of WeaponPack objects it should lay out.
            var arenas = new[]
            {
                (SwordyLevels.BlackPeakArena, 3), (SwordyLevels.LudusDeathmatch, 4), (SwordyLevels.GuardiansArena, 3),
                (SwordyLevels.UndergroundArena, 4), (SwordyLevels.DesertRuinArena, 0),
            };
            foreach (var (arena, packs) in arenas)
            {
                // Play.Start restarts the game on every pass, but Exceptions is not cleared, so
                // the check at the end covers all five arenas.
                Play.Start(arena, 2, first: 20, press: 5, hold: 1);
                Assert.Equal(arena, Current);
                Assert.NotNull(Play.Player(0).Character.MyGameObject);
                Assert.NotNull(Play.Player(1).Character.MyGameObject);
                Assert.Equal(packs, Object.FindObjectsOfType<Transform>().Count(t => t.name == "WeaponPack"));
            }
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void RestartWhileCharactersWaitToRespawnReloadsTheLevelAndPlayersRejoin()
        {
            HostGame.Start(SwordyLevels.BlackPeakArena);
            Play.Settings.DebugKeyboardCommands = true;
            // F5 kills both; their new characters have not spawned when Restart is clicked 1 s later.
            Play.JoinPads(2, 700, first: 20, press: 5, hold: 1, events: new[] { "300:key:F5", "330:press:1:Start", "360:click:Restart" });
            // The restart drops both players.
            Assert.Equal(0, Play.Players.Count);
            // Both pads rejoin, 10 frames apart; Run plays 320 frames.
            Run("10:press:1:Action1", "20:press:2:Action1");
            Assert.Equal(SwordyLevels.BlackPeakArena, Current);
            Assert.True(Play.Player(0).Character.Statistics.Alive && Play.Player(1).Character.Statistics.Alive);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void OpeningALevelSceneDirectlyBeforeAnyGameLoadsBaseAndLogsNoException()
        {
            // As in a fresh process: Base has made no audio yet when the level scene starts.
            new Locator().SetAudio(null);
            // Opens the arena scene by name with no level given, as opening it directly would.
            HostGame.Start(null, "GuardiansArena");
            // No game manager exists yet at that point; the 60 frames that follow let Base load.
            Assert.True(GameManager.Instance == null);
            HostGame.Run(60);
            // Base sends the game to the camp rather than staying in the scene that was opened.
            Assert.Equal(SwordyLevels.ForrestCamp, Current);
            Assert.Empty(Exceptions);
        }
    }
}
