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
        public void ReportsPass(string scene, int frames)
        {
            IntegrationTest.Results.Clear();
            Play.StartScene(scene, frames);
            var result = IntegrationTest.Results.Single(r => r.Key.name == scene);
            Assert.Equal(UnityTest.TestResultState.Success, result.Value);
        }
    }
}
