/*
 * Integration test that checks every winner is given a move target when deathmatch results finish.
 * Awake builds one mock player per WinnerKillCount entry, each wrapping a mock character and mock
 * statistics. It then builds a real MatchResultsView, and DeathmatchResults with a mock camera and
 * NSubstitute substitutes for the character, tutorial and crown managers. Start listens for
 * completion and runs HandleMatchComplete with winners in the second argument and empty arrays
 * elsewhere. On completion, the first winner whose character has no CurrentMoveToTarget fails the
 * test; otherwise it passes. Every outcome calls CleanUp.
 */
using System;
using Assets.Components.Objects.Feather;
using NSubstitute;
using UnityEngine;
using UniRx;

namespace Assets.Tests.Integration.MatchResults.Deathmatch
{
    internal class WinnerCharacterMoveTo : MonoBehaviour
    {
        #region Inspector

        /// <summary>
        /// Only Length is read; for example { 3, 1 } gives two winners, and the counts themselves
        /// are unused.
        /// </summary>
        public int[] WinnerKillCount;
        #endregion Inspector


        /// <summary>
        /// Starts as an empty array, so results code can iterate losers without meeting null.
        /// </summary>
        private IPlayerController[] _losers = new IPlayerController[0];
        private IPlayerController[] _winners;

        private IMatchResults _results;
        private IPointOfInterestController _mockPoi;
        private ICameraController _mockCamera;
        private IMatchResultsView _view;
        private Transform _resultsLocator;
        private CharacterMoveTo_MockCharacterController _tempCharacterRef;
        private IDisposable _sub;
        private IFeatherKillArrangementManager _mockFeatherArrangement;

        #region Unity Callbacks

        private void Awake()
        {
            _winners = new IPlayerController[WinnerKillCount.Length];
            // Concatenating an array prints its type name, not its contents.
            Debug.Log("WinnerCharacterMoveTo.Awake _winners = " + _winners);
            for (int i = 0; i < WinnerKillCount.Length; i++)
            {
                // Every winner gets the CharacterMoveTo mock character, which the cast in
                // HandleResultsComplete depends on.
                _winners[i] = new CharacterMoveTo_MockPlayerController(new CharacterMoveTo_MockCharacterController(new CharacterMoveTo_MockCharacterStatistics()));
            }

            _mockCamera = new MockCamera();
            _mockFeatherArrangement = new MockFeatherKillArrangementManager();
            _view = new MatchResultsView(_mockFeatherArrangement);
            // NSubstitute substitutes return default values for any call not configured, so these
            // three dependencies stay inert.
            _results = new DeathmatchResults(_view, Substitute.For<ICharacterManager>(), _mockCamera, Substitute.For<ICharacterTutorialManager>(), Substitute.For<ICrownManager>());

            _resultsLocator = new GameObject("ResultsLocator").transform;
            _view.SetLocator(_resultsLocator);
        }

        private void Start()
        {
            // Subscribing before HandleMatchComplete catches completion even if it is raised
            // during that call.
            _sub = _results.WhenComplete.Subscribe(HandleResultsComplete);
            _results.HandleMatchComplete(new IPlayerController[0], _winners, _losers);
        }

        #endregion Unity Callbacks

        private void HandleResultsComplete(Unit value)
        {
            var isPass = true;

            for (int i = 0; i < _winners.Length; i++)
            {
                // The cast holds because Awake built each winner around a
                // CharacterMoveTo_MockCharacterController.
                _tempCharacterRef = (CharacterMoveTo_MockCharacterController)_winners[i].Character;

                if (_tempCharacterRef.CurrentMoveToTarget == null)
                {
                    isPass = false;
                    CleanUp();
                    IntegrationTest.Fail(gameObject);
                    // Break is required: CleanUp sets _winners to null, so the loop condition
                    // would throw on the next pass. It also keeps Fail from running twice.
                    break;
                }
            }
                
            // isPass is still true only if every winner had a target.
            if (isPass)
            {
                HandlePass();
            }

        }

        private void HandlePass()
        {
            CleanUp();
            IntegrationTest.Pass(gameObject);
        }

        private void CleanUp()
        {
            // Disposed first so no further completion reaches the handler while teardown runs.
            _sub.Dispose();
            _winners = null;
            _losers = null;
            _mockCamera = null;
            // MyDestroy releases the results, which hold the view; the locator object is destroyed
            // separately below.
            _results.MyDestroy();
            _results = null;
            Destroy(_resultsLocator.gameObject);
        }
    }
}
