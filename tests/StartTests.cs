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
            HostGame.Start(SwordyLevels.OctopusArena);
            var script = new Script();
            script.Add("120:pad");
            script.Add("130:press:1:Action1");
            script.Add("200:pad");
            script.Add("210:press:2:Action1");
            script.Run(900);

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
