/*
 * Integration test that passes when DeathmatchResults, given empty player lists, completes and the
 * mock camera reports FadeInCalled. Awake builds the results from a mock view and camera plus
 * NSubstitute substitutes for the managers, then sets a fresh locator. Start subscribes to
 * WhenComplete before calling HandleMatchComplete, so a completion raised during that call is
 * still seen. The handler reads the flag, cleans up, then reports.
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
	internal class CallsCameraFadeIn : MonoBehaviour
	{
		/// <summary>
		/// Made in Awake from the mock camera and view, before SetLocator is called on it.
		/// </summary>
		private IMatchResults _results;
		
		private MockCamera _mockCamera;
		private IMatchResultsView _view;
		IDisposable _sub;
		
		private Transform _resultsLocator;
		
		
		public CallsCameraFadeIn()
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
			if(_mockCamera.FadeInCalled)
			{
				CleanUp();
				IntegrationTest.Pass (gameObject);
			}
			else
			{
				CleanUp();
				IntegrationTest.Fail (gameObject);
			}

		}
		
		/// <summary>
		/// Runs inside the WhenComplete callback; it disposes that subscription and destroys the
		/// results and locator so nothing outlives the test.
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
