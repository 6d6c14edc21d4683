using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MatchEndTests : GameTest
    {
        /// <summary>
        /// Two pads join the arena; the second player's character is killed (the instant kill a
        /// death zone gives) each time it spawns until it is out of lives, which wins the match
        /// for the first player.
        /// </summary>
        static IPlayerController[] WinMatch()
        {
            Play.Start(SwordyLevels.OctopusArena, 2, 300, first: 10);
            var players = new[] { Play.Player(0), Play.Player(1) };
            // Until the end-of-match menu shows, at most 40 s of game time.
            Play.KillOut(2, 10, () => SwordyCanvas.Instance.EndOfMatchMenuView.gameObject.activeSelf, 240);
            return players;
        }

        [Fact]
        public void AWinMarksTheWinnerThenShowsResultsAwardsAndTheEndOfMatchMenu()
        {
            var players = WinMatch();

            var marker = Object.FindObjectsOfType<FollowTransform>().Single(x => x.name == "VictoryPrefab(Clone)");
            Assert.Equal(players[0].Character.MyTransform, marker.Target);
            Assert.NotNull(Object.FindObjectOfType<MatchResultsViewRefMB>());
            Assert.NotNull(GameObject.Find("SkullPrefab(Clone)"));
            Assert.True(SwordyCanvas.Instance.EndOfMatchMenuView.gameObject.activeSelf);
            Assert.Equal(SwordyLevels.OctopusArena, GameManager.Instance.MyLevelManager.Current.Name);
        }

        [Fact]
        public void TheEndOfMatchMenuRematchesOrGoesBackToTheMap()
        {
            var players = WinMatch();
            var script = new Script();
            script.Add("0:press:1:Action1");
            script.Run(200);
            Assert.Equal(SwordyLevels.OctopusArena, GameManager.Instance.MyLevelManager.Current.Name);
            Assert.False(SwordyCanvas.Instance.EndOfMatchMenuView.gameObject.activeSelf);
            Assert.Equal(2, GameManager.Instance.MyPlayerManager.Count);
            // The rematch gives the loser his lives back and the match runs again.
            Assert.Equal(players[0].Statistics.Lives, players[1].Statistics.Lives);
            Assert.True(Locator.GameState.CharacterDamageEnabled);

            WinMatch();
            script = new Script();
            script.Add("0:press:1:RightBumper");
            script.Add("10:press:1:Action1");
            script.Run(200);
            Assert.Equal(SwordyLevels.OverworldMap, GameManager.Instance.MyLevelManager.Current.Name);
        }

        /// <summary>
        /// A most-kills match to one kill: the first player's fist kills the second, whose
        /// feather ends the match; the second player falls into a death zone while the win screen
        /// shows, so the results find him dead and stand a statue in his place.
        /// </summary>
        [Fact]
        public void InAMostKillsMatchADeadLoserStandsAsAStatueInTheResults()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            HostGame.Run(1);
            Locator.GameState.DeathmatchType = DeathmatchType.MostKills;
            Locator.GameState.DeathmatchKillsToWin = 1;
            Play.JoinPads(2);
            IPlayerController a = Play.Player(0), b = Play.Player(1);
            Play.Run(10, "0:hit:1:2:Torso:80");
            for (int i = 0; i < 60 && a.Statistics.KillTotal == 0; i++)
            {
                Play.Run(10);
            }
            Play.Run(240);
            Play.Run(120, "0:fall:2");

            var spot = Object.FindObjectOfType<MatchResultsViewRefMB>().PlacementLosersRef[1].Placement[0];
            Assert.Equal(ResourceDumpMB.Instance.CharacterStatue.name + "(Clone)", b.Character.MyGameObject.name);
            Assert.Equal(spot.position, b.Character.MyTransform.position);
            Assert.Empty(Exceptions);
        }

        /// <summary>
        /// Last man standing among three: the first to join is knocked out first, so he has no
        /// character when the tie at no kills hands him the highest-kills award.
        /// </summary>
        [Fact]
        public void TheEndOfMatchMenuShowsWhenTheTopKillPlayerWasKnockedOut()
        {
            Play.Start(SwordyLevels.OctopusArena, 3, 300, first: 10);
            Play.KillOut(1, 10, () => Play.Player(0).Statistics.Lives == 0 && Play.Player(0).Character == null, 240);
            // A press keeps the game from its no-input video.
            Play.Run(1, "0:press:3:Action1");
            Play.KillOut(2, 10, () => SwordyCanvas.Instance.EndOfMatchMenuView.gameObject.activeSelf, 600);
            Assert.True(SwordyCanvas.Instance.EndOfMatchMenuView.gameObject.activeSelf);
            Assert.Empty(Exceptions);
        }
    }
}
