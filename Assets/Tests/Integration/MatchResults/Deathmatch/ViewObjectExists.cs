/*
 * Integration test that checks creating the match results view produces a view object. Awake
 * builds the view through a wrapper that exposes ViewRef, using a mock feather manager, and gives
 * it a new ResultsLocator transform. Start calls CreateView and passes if ViewRef is set;
 * otherwise it fails. Both outcomes clean up first.
 */
using UnityEngine;

namespace Assets.Tests.Integration.MatchResults.Deathmatch
{
    internal class ViewObjectExists : MonoBehaviour
    {
        private ViewObjectExists_WrapMatchResultsView _view;
        private Transform _resultsLocator;

        private IPointOfInterestController _mockPoi;
        private Components.Objects.Feather.IFeatherKillArrangementManager _mockFeatherArrangement;

        #region Unity Callbacks

        private void Awake()
        {
            _mockPoi = new MockPointOfInterestController();
            _mockFeatherArrangement = new MockFeatherKillArrangementManager();
            _view = new ViewObjectExists_WrapMatchResultsView(_mockFeatherArrangement);

            // A new empty object in the scene gives the view a real transform to use as its
            // locator.
            _resultsLocator = new GameObject("ResultsLocator").transform;
            _view.SetLocator(_resultsLocator);
        }

        private void Start()
        {
            // Relies on SetLocator having run in Awake.
            _view.CreateView();
            if (_view.ViewObjectExists())
            {
                // Cleanup runs on both branches before the verdict, so the view and the locator
                // are removed either way.
                CleanUp();
                IntegrationTest.Pass(gameObject);
            }
            else
            {
                CleanUp();
                IntegrationTest.Fail(gameObject);
            }
        }

        private void CleanUp()
        {
            // The view is destroyed through its own MyDestroy, and the locator object separately.
            _view.MyDestroy();
            Destroy(_resultsLocator.gameObject);
        }

        #endregion Unity Callbacks
    }
}
