using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The first commit's integration-test components, each run in a scene of its own as Unity's test
    /// runner would, their results read from the UnityTest stand-in.
    /// </summary>
    public class IntegrationSceneTests : GameTest
    {
        [Theory]
        [InlineData("TestCreateEveryWeapon", 300, true)]
        [InlineData("TestPickupEveryWeapon", 600, true)]
        [InlineData("CallsViewShow", 420, false)]
        [InlineData("ViewObjectExists", 30, false)]
        [InlineData("CallsCameraFadeIn", 420, false)]
        [InlineData("CallsCameraFadeOut", 420, false)]
        [InlineData("CallsComplete", 420, false)]
        [InlineData("CharacterMoveTo_Winner", 420, false)]
        [InlineData("CharacterMoveTo_Loser", 420, false)]
        [InlineData("WinnerCharacterMoveTo", 420, false)]
        public void ReportsPass(string scene, int frames, bool thenJoin)
        {
            IntegrationTest.Results.Clear();
            Play.StartScene(scene, frames);
            var result = IntegrationTest.Results.Single(r => r.Key.name == scene);
            Assert.Equal(UnityTest.TestResultState.Success, result.Value);
            if (thenJoin)
            {
                // A player joining afterwards (with fists) leaves the finished weapon test be.
                Play.JoinPads(1, 300, first: 10);
                Assert.NotNull(Play.Player(0).Character.MyGameObject);
                Assert.Empty(Exceptions);
            }
        }
    }
}
