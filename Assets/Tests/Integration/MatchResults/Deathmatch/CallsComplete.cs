/*
 * Integration test that passes as soon as DeathmatchResults emits WhenComplete after
 * HandleMatchComplete is called with three empty player arrays. The handler has no fail branch, so
 * Pass is the only outcome it reports. The camera is held as ICameraController because none of its
 * flags are read. Subscribing in Start before the call ensures a synchronous completion is
 * observed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;
using NSubstitute;
using Rewired;
using UniRx;

namespace Assets.Tests.Integration.MatchResults.Deathmatch
{
	internal class CallsComplete : MonoBehaviour
	{
		/// <summary>
		/// Made in Awake from the mock camera and view, before SetLocator is called on it.
		/// </summary>
		private IMatchResults _results;
		
		private ICameraController _mockCamera;
		private IMatchResultsView _view;
		IDisposable _sub;
		
		private Transform _resultsLocator;
		
		
		public CallsComplete()
		{
		}

		private void Awake ()
		{
			_mockCamera = new MockCamera();
			_view		= new MockMatchResultsView();
			
			_results = new DeathmatchResults(_view, Substitute.For<ICharacterManager>(), _mockCamera, Substitute.For<ICharacterTutorialManager>(), Substitute.For<ICrownManager>());
			_resultsLocator = new GameObject("ResultsLocator").transform;
			_results.SetLocator(_resultsLocator);
		}
		
		private void Start ()
		{
			
			_sub = _results.WhenComplete.Subscribe( HandleResultsComplete );
			_results.HandleMatchComplete(new IPlayerController[0], new IPlayerController[0], new IPlayerController[0]);
		}
		
		private void HandleResultsComplete ( UniRx.Unit value )
		{
			CleanUp();
			IntegrationTest.Pass (gameObject);

		}
		
		/// <summary>
		/// Disposes the subscription from within its own callback, then destroys the results and
		/// locator.
		/// </summary>
		private void CleanUp ()
		{
			_mockCamera = null;
			_sub.Dispose();
			_results.MyDestroy();
			_results = null;
			GameObject.Destroy(_resultsLocator.gameObject);
		}
	}
}
