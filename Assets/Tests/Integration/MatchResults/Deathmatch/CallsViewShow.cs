/*
 * Integration test that passes when the mock view's ShowCalled flag becomes true after
 * HandleMatchComplete runs with empty player lists. Instead of subscribing to WhenComplete, Update
 * polls the flag every frame. Once _complete is set in CleanUp, polling stops, so Pass is reported
 * once and the nulled _results is not touched again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;
using NSubstitute;
using Rewired;
using UniRx;

namespace Assets.Tests.Integration.MatchResults.Deathmatch
{
	internal class CallsViewShow : MonoBehaviour
	{
		/// <summary>
		/// Made in Awake from the mock camera and view, before SetLocator is called on it.
		/// </summary>
		private IMatchResults _results;
		
		private ICameraController _mockCamera;
		/// <summary>
		/// Held as the concrete mock type so its ShowCalled flag can be read.
		/// </summary>
		private MockMatchResultsView _view;
		
		private Transform _resultsLocator;
		
		private bool _complete;
		
		
		public CallsViewShow()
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
			_results.HandleMatchComplete(new IPlayerController[0], new IPlayerController[0], new IPlayerController[0]);
		}
		
		private void Update ()
		{
			if(!_complete)
			{
				if( _view.ShowCalled )
				{
					CleanUp();
					IntegrationTest.Pass (gameObject);
				}
			}
		}
		
		private void CleanUp ()
		{
			_mockCamera = null;
			_complete = true;
			_results.MyDestroy();
			_results = null;
			GameObject.Destroy(_resultsLocator.gameObject);
		}
	}
}
