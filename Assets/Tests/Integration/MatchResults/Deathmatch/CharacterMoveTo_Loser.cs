/*
 * Runs the base check with PlayersMain as the middle HandleMatchComplete argument and empty arrays
 * in the other two, subscribing first so completion is not missed.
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
	internal class CharacterMoveTo_Loser : CharacterMoveTo_Base
	{
		public CharacterMoveTo_Loser()
		{
		}

		protected override void Start ()
		{
			Sub = Results.WhenComplete.Subscribe( HandleResultsComplete );
			Results.HandleMatchComplete(PlayersBlank, PlayersMain, PlayersBlank);
		}
	}
}
