using Assets.Components.Objects.Feather;
using System;

namespace Assets.Tests.Integration.MatchResults
{
    internal class MockFeatherKillArrangementManager : IFeatherKillArrangementManager
    {
        public void DoKillCountFeathers(IPlayerController[] losers, IPlayerController[] winners, Action callBack)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Empty, so resetting is harmless to call during teardown.
        /// </summary>
        public void Reset()
        {
        }
    }
}
