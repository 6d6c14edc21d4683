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

        [Fact]
        public void EventsForAPadWithNoCharacterOrAControlSettingOrObjectThatIsNotThereAreSkipped()
        {
            Host.HostGame.Start(SwordyLevels.OctopusArena);
            Host.Placeholders.Set(Play.Settings, "_devConsole", true);
            Play.Run(30, "0:pad", "5:item:1:Sword", "5:hit:1:2:Head:5", "5:coin:3", "5:press:4:Action1", "5:press:1:Jump",
                "5:key:Jump", "5:setting:Loudness:1", "5:enter:drone1:Nowhere");
            Assert.Equal(0, Play.Players.Count);
            Assert.Empty(Exceptions);
        }
    }
}
