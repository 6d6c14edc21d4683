/*
 * Integration test that passes when DeathmatchResults, given three empty player arrays, completes
 * and the mock camera reports FadeOutCalled. Awake wires the results to a mock view, the mock
 * camera and NSubstitute managers, then gives it a new locator. Start subscribes before triggering
 * HandleMatchComplete, so a completion raised synchronously is not missed. The handler checks the
 * flag, releases everything and reports.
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
	internal class CallsCameraFadeOut : MonoBehaviour
	{
		/// <summary>
		/// Made in Awake from the mock camera and view, before SetLocator is called on it.
		/// </summary>
		private IMatchResults _results;
		
		private MockCamera _mockCamera;
		private IMatchResultsView _view;
		IDisposable _sub;
		
		private Transform _resultsLocator;
		
		
		public CallsCameraFadeOut()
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
			if(_mockCamera.FadeOutCalled)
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
		/// Called from inside the subscription callback; it disposes the subscription and destroys
		/// the results object and the locator GameObject.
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
