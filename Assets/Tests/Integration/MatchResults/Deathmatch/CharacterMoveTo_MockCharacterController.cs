/*
 * Test double for a character that records the last Transform passed to MoveTo in
 * CurrentMoveToTarget, which CharacterMoveTo_Base reads to decide pass or fail. The constructor
 * stores only the given statistics. Every property except BlackboardKey, IsBlackboardSet and
 * HoldingItem has a private setter that nothing calls, so those properties keep their default
 * values and the observables and references stay null. Every method except MoveTo throws
 * NotImplementedException, so results code that calls one of them on this mock ends the test with
 * an exception.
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
	internal class CharacterMoveTo_MockCharacterController : ICharacterController,ICharacterStateEvents,ICharacterEvents
	{
		/// <summary>
		/// Only Statistics is assigned here; MyTransform, VisualOption and the rest stay null.
		/// </summary>
		public CharacterMoveTo_MockCharacterController( CharacterMoveTo_MockCharacterStatistics mockStats)
		{
			Statistics = mockStats;
		}
	
		private bool isBlackboardSet;
		
		
		/// <summary>
		/// Null until MoveTo runs; the base test fails if it is still null when results complete.
		/// </summary>
		public Transform CurrentMoveToTarget
		{
			get;
			private set;
		}
		
		/// <summary>
		/// None of these observables is ever assigned, so subscribing to one on this mock throws a
		/// NullReferenceException.
		/// </summary>
		public IObservable<Unit> WhenReady
		{
			get;
			private set;
		}
		
		public IObservable<ICharacterDamageAssociation> WhenDamageTaken
		{
			get;
			private set;
		}
		
		public IObservable<ICharacterDamageAssociation> WhenDeath
		{
			get;
			private set;
		}
		
		public IObservable<IUsableItemController> WhenItemSet
		{
			get;
			private set;
		}
		
		public IObservable<IUsableItemController> WhenItemReleased
		{
			get;
			private set;
		}
		
		public IObservable<IVisualOptionModel> WhenVisualOptionSet
		{
			get;
			private set;
		}
		
		public IObservable<ICharacterController> WhenSpawn
		{
			get;
			private set;
		}
		
		public IObservable<ICharacterMoneyAssociation> WhenWalletUpdated
		{
			get;
			private set;
		}
		
		public IObservable<IUsableItemController> WhenItemTouched
		{
			get;
			private set;
		}
		
		public IObservable<IUsableItemController> WhenItemExited
		{
			get;
			private set;
		}
		
		public IObservable<Unit> WhenCoinCollected
		{
			get;
			private set;
		}
		
		public IObservable<ICharacterController> WhenRemove
		{
			get;
			private set;
		}
		
		public IObservable<Transform> WhenUpperRefPointSet
		{
			get;
			private set;
		}
		
		public void InstantKill()
		{
			// Members the move-to tests do not need throw, so an unexpected call shows up as an
			// exception rather than passing silently.
			throw new NotImplementedException();
		}

		/// <summary>
		/// One of three properties with a public setter, so callers can write it without an
		/// exception.
		/// </summary>
		public int BlackboardKey
		{
			get;
			set;
		}

		
		public int Id
		{
			get;
			private set;
		}

		
		/// <summary>
		/// Backed by an explicit field but behaves like the auto-properties; it starts false.
		/// </summary>
		public bool IsBlackboardSet
		{
			get
			{
				return isBlackboardSet;
			}
			set
			{
				isBlackboardSet = value;
			}
		}
		
		public GameObject MyGameObject
		{
			get;
			private set;
		}
		
		public Transform MyTransform
		{
			get;
			private set;
		}
		
		public ColliderManager MyCollider
		{
			get;
			private set;
		}
		
		public Rigidbody MyRigidbody
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Stays false because nothing assigns it.
		/// </summary>
		public bool IsPlayerCharacter
		{
			get;
			private set;
		}
		
		public bool HoldingItem
		{
			get;
			set;
		}
		
		public IControlsInputReceiver Input
		{
			get;
			private set;
		}
		
		public IVisualOptionModel VisualOption
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Holds the CharacterMoveTo_MockCharacterStatistics passed to the constructor.
		/// </summary>
		public ICharacterStatisticsController Statistics
		{
			get;
			private set;
		}
	
		public void SetVibration ( IVibrationController value )
		{
			throw new NotImplementedException();
		}
		
		public void Remove ()
		{
			throw new NotImplementedException();
		}
		
		public void HandleKillStreakUpdate ( int value )
		{
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// The one behavior the tests rely on: a later call overwrites the target, and a null
		/// argument leaves the check failing.
		/// </summary>
		public void MoveTo ( Transform value )
		{
			Debug.Log("!!! MockCharacter.MoveTo " + value);
			CurrentMoveToTarget = value;
		}
		
		public void GiveEquipment ( IEquipmentController value )
		{
			throw new NotImplementedException();
		}

		public IUsableItemController ItemLeft
		{
			get;
			private set;
		}
		
		public IUsableItemController ItemRight
		{
			get;
			private set;
		}
		
		public ItemPickupState ItemPickupStateLeft
		{
			get;
			private set;
		}
		
		public ItemPickupState ItemPickupStateRight
		{
			get;
			private set;
		}
		
		public Transform HandTargetLeft
		{
			get;
			private set;
		}
		
		public Transform HandTargetRight
		{
			get;
			private set;
		}
		
		public void GiveItem ( IUsableItemController item )
		{
			throw new NotImplementedException();
		}
		
		public void GiveTribeMask ( ITribeMaskController value )
		{
			throw new NotImplementedException();
		}
		
		public void RemoveTribeMask ()
		{
			throw new NotImplementedException();
		}
		
		public void Drop ( IUsableItemController item )
		{
			throw new NotImplementedException();
		}
		
		public void SetIgnoreInput ( bool value )
		{
			throw new NotImplementedException();
		}
		
		public void FaceToward ( Transform target )
		{
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// Stays Vector3.zero, and Spawn throws, so this mock cannot be spawned.
		/// </summary>
		public Vector3 SpawnPoint
		{
			get;
			private set;
		}

		public void Spawn ( Vector3 spawnPosition )
		{
			throw new NotImplementedException();
		}
		
		public IVibrationController Vibration
		{
			get;
			private set;
		}
		
		public void SetVisualOption ( IVisualOptionModel value )
		{
			throw new NotImplementedException();
		}
		
		public void ReceiveAward ( GameObject value )
		{
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// Throws, so results code that calls this on the mock ends the test with an exception.
		/// </summary>
		public void ReceiveResultsFeathers ( Transform value )
		{
			throw new NotImplementedException();
		}


	}
}
