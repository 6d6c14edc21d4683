/*
 * Starts a level through the host and checks how pads join. The checks cover the level name, the
 * player count, characters and spawn spots, and join input rules. Both tests assert that
 * GameTest's Exceptions collection stays empty.
 */
using System.Linq;
using Host;
using Xunit;

namespace Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void TwoPadsJoinADeathmatchArenaAndGetCharacters()
        {
            Play.Start(SwordyLevels.OctopusArena, 2, 900, every: 80);

            Assert.Equal(SwordyLevels.OctopusArena, GameManager.Instance.MyLevelManager.Current.Name);
            var manager = GameManager.Instance.MyPlayerManager;
            Assert.Equal(2, manager.Count);
            var players = new[] { manager.GetPlayer(0), manager.GetPlayer(1) };
            Assert.All(players, p => Assert.True(p.Character != null && p.Character.Statistics.Alive));
            // Two distinct positions show that the two characters did not spawn on the same spot.
            Assert.Equal(2, players.Select(p => p.Character.MyTransform.position).Distinct().Count());
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void AButtonHeldWithViewJoinsAndSticksAloneJoinNobody()
        {
            HostGame.Start(SwordyLevels.OctopusArena);
            // After this run exactly one player has joined through pad 1.
            Play.Run(200, "120:pad", "130:press:1:View:10", "130:press:1:Action2:10");
            Assert.Equal(1, Play.Players.Count);
            // Stick input alone on pad 2 must leave the count at one.
            Play.Run(100, "0:pad", "10:stick:2:LeftStickRight:1:30", "10:stick:2:RightStickUp:1:30");
            Assert.Equal(1, Play.Players.Count);
            Assert.Empty(Exceptions);
        }
    }
}
