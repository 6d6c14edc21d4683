using System.Linq;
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
            Assert.Equal(2, players.Select(p => p.Character.MyTransform.position).Distinct().Count());
            Assert.Empty(Exceptions);
        }
    }
}
