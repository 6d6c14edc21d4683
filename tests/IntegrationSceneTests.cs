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
        [InlineData("TestCreateEveryWeapon", 300)]
        [InlineData("TestPickupEveryWeapon", 600)]
        [InlineData("CallsViewShow", 420)]
        [InlineData("ViewObjectExists", 30)]
        [InlineData("CallsCameraFadeIn", 420)]
        [InlineData("CallsCameraFadeOut", 420)]
        [InlineData("CallsComplete", 420)]
        [InlineData("CharacterMoveTo_Winner", 420)]
        [InlineData("CharacterMoveTo_Loser", 420)]
        [InlineData("WinnerCharacterMoveTo", 420)]
        public void ReportsPass(string scene, int frames)
        {
            IntegrationTest.Results.Clear();
            Play.StartScene(scene, frames);
            var result = IntegrationTest.Results.Single(r => r.Key.name == scene);
            Assert.Equal(UnityTest.TestResultState.Success, result.Value);
        }
    }
}
