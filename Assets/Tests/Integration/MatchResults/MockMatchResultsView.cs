using Assets.Components.Objects.Feather;
using Assets.Components.System.Match;
using System;
using UnityEngine;

namespace Assets.Tests.Integration.MatchResults
{
    internal class MockMatchResultsView : IMatchResultsView
    {
        /// <summary>
        /// Set by CreateView despite its name; never reset.
        /// </summary>
        public bool ShowCalled;

        #region Public Properties

        /// <summary>
        /// CameraLocation is the locator set; the placement arrays stay null.
        /// </summary>
        public Transform CameraLocation { get; private set; }
        public MatchResultsCharacterPlacementMB[] PlacementWinners { get; private set; }
        public MatchResultsCharacterPlacementMB[] PlacementLosers { get; private set; }

        #endregion Public Properties

        #region Public Methods and Operators

        public void SetLocator(Transform value)
        {
            CameraLocation = value;
        }

        public void CreateView()
        {
            ShowCalled = true;
        }

        /// <summary>
        /// Throws, so a test using this view cannot reach character placement.
        /// </summary>
        public void PlaceAllCharacters(IPlayerController[] winners, IPlayerController[] losers)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The callback is ignored, so any continuation a caller passes here never runs.
        /// </summary>
        public void CreateKillFeatherArrangements(IPlayerController[] loosers, IPlayerController[] winners, Action callBack)
        {
        }

        public void CreateKillFeatherArrangements(IPlayerController[] players, float time)
        {
        }

        public void CreateHighestKillCountAward(IPlayerController value)
        {
        }

        public void CreateHighestCoinCountAward(IPlayerController value)
        {
        }

        /// <summary>
        /// Empty, so teardown code may call it freely.
        /// </summary>
        public void MyDestroy()
        {
        }

        #endregion Public Methods and Operators
    }
}
