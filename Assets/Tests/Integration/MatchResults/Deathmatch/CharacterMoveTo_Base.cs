/*
 * Shared setup for tests that check each main player's character receives a MoveTo target when
 * results finish. Awake fills PlayersMain with MainPlayersCount mock players, each wrapping a
 * CharacterMoveTo_MockCharacterController. It also builds DeathmatchResults around a real
 * MatchResultsView that uses a mock feather arrangement. Subclasses override Start to assign Sub
 * and to choose which HandleMatchComplete argument receives PlayersMain. On completion, any
 * character without a target fails the test.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;
using NSubstitute;
using Rewired;
using UniRx;
using Assets.Components.Objects.Feather;

namespace Assets.Tests.Integration.MatchResults.Deathmatch
{
	internal class CharacterMoveTo_Base : MonoBehaviour
	{
		/// <summary>
		/// Set in the Inspector; zero leaves PlayersMain empty, so the completion check passes with
		/// no characters to inspect.
		/// </summary>
		public int MainPlayersCount;
		
		private IPointOfInterestController _mockPov;
		private IFeatherKillArrangementManager _mockFeatherArrangement;
		private ICameraController _mockCamera;
		private IMatchResultsView _view;
		
		private Transform _resultsLocator;
		
		private CharacterMoveTo_MockCharacterController _tempCharacterRef;
		
		protected IPlayerController[] PlayersMain;
		protected IPlayerController[] PlayersBlank = new IPlayerController[0];
		
		/// <summary>
		/// Made in Awake from the mocks and the view.
		/// </summary>
		protected IMatchResults Results;
		
		/// <summary>
		/// Assigned by subclasses in Start; CleanUp disposes it, so it must be set before
		/// completion arrives.
		/// </summary>
		protected IDisposable Sub;
		
		private void Awake ()
		{
			PlayersMain = new IPlayerController[MainPlayersCount];
			
			Debug.Log("CharacterMoveTo_Base Awake. Set PlayersMain");
			for(int i = 0; i < MainPlayersCount; i++)
			{
				CharacterMoveTo_MockPlayerController test = new CharacterMoveTo_MockPlayerController(new CharacterMoveTo_MockCharacterController(new CharacterMoveTo_MockCharacterStatistics()));
				
				Debug.Log("CharacterMoveTo_Base Awake. test " + test);
				PlayersMain[i] = test;
				
				Debug.Log("CharacterMoveTo_Base Awake. Set PlayersMain[i] to " + PlayersMain[i]);
				
			}
			
			_mockPov				= new MockPointOfInterestController();
			_mockFeatherArrangement = new MockFeatherKillArrangementManager();
			_mockCamera				= new MockCamera();
			_view					= new MatchResultsView(_mockFeatherArrangement);
			Results					= new DeathmatchResults(_view, Substitute.For<ICharacterManager>(), _mockCamera, Substitute.For<ICharacterTutorialManager>(), Substitute.For<ICrownManager>());
			
			_resultsLocator = new GameObject("ResultsLocator").transform;
			// Here the locator goes to the view, not to Results as in the other results tests.
			_view.SetLocator(_resultsLocator);
		}

		protected virtual void Start ()
		{
			
		}
		
		protected void HandleResultsComplete ( UniRx.Unit value )
		{
			bool CallsCompleteTest = true;

			for(int i = 0; i < PlayersMain.Length; i++)
			{
				// The cast needs each Character to be the mock type built in Awake.
				_tempCharacterRef = (CharacterMoveTo_MockCharacterController)PlayersMain[i].Character;
				
				if( _tempCharacterRef.CurrentMoveToTarget == null )
				{
					CallsCompleteTest = false;
					CleanUp();
					IntegrationTest.Fail (gameObject);
					break;
				}
			}
			
			if(CallsCompleteTest)
			{
				HandlePass();
			}

		}
		
		private void HandlePass ()
		{
			CleanUp();
			IntegrationTest.Pass (gameObject);
		}
		
		private void CleanUp ()
		{
			Sub.Dispose();
			PlayersBlank = null;
			PlayersMain = null;
			
			_mockPov = null;
			
			Results.MyDestroy();
			Results = null;
			
			GameObject.Destroy(_resultsLocator.gameObject);
		}
	}	
}
