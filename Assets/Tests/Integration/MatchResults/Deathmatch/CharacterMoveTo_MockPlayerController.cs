/*
 * Stub player controller whose only working member is Character, which the constructor fills.
 * Every observable and every other property is never assigned, so each stays null, 0 or false.
 * Every method throws NotImplementedException. WinnerCharacterMoveTo builds one per winner, hands
 * them to DeathmatchResults, and afterwards casts Character back to
 * CharacterMoveTo_MockCharacterController to inspect it, so that cast relies on the constructor
 * argument. Any results code that sets a spawn point, team or visual option, or spawns or removes
 * the player, throws and fails the test.
 */
using System;
using UnityEngine;
using UniRx;

namespace Assets.Tests.Integration.MatchResults.Deathmatch
{
    internal class CharacterMoveTo_MockPlayerController : IPlayerController, IPlayerEvents
    {
        /// <summary>
        /// The only place Character is assigned; SetCharacter throws, so it keeps this value for
        /// the object's lifetime.
        /// </summary>
        public CharacterMoveTo_MockPlayerController(ICharacterController mockCharacter)
        {
            Character = mockCharacter;
        }

        #region Public Properties

        /// <summary>
        /// None of the event streams is ever assigned, so all of them stay null.
        /// </summary>
        public IObservable<IPlayerController> WhenRequestsNewCharacter { get; private set; }
        public IObservable<IPlayerController> WhenCharacterSpawn { get; private set; }
        public IObservable<IPlayerController> WhenRequestsRemoval { get; private set; }
        public IObservable<IPlayerController> WhenCharacterDeath { get; private set; }
        public IObservable<IPlayerController> WhenPlayerDeath { get; private set; }
        public IObservable<IPlayerController> WhenStartPressed { get; private set; }
        public IObservable<IPlayerController> WhenBackPressed { get; private set; }
        public IObservable<IPlayerController> WhenRemoved { get; private set; }

        /// <summary>
        /// Id is 0 and IsHuman is false; Input, VisualOption, Statistics, Soul and SpawnLocation
        /// stay null.
        /// </summary>
        public int Id { get; private set; }
        public IPlayerInputController Input { get; private set; }
        public IVisualOptionModel VisualOption { get; private set; }
        public IPlayerStatisticsController Statistics { get; private set; }
        public ICharacterController Character { get; private set; }
        public ISoulController Soul { get; private set; }
        public ISpawnLocation SpawnLocation { get; private set; }
        public bool IsHuman { get; private set; }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Throws rather than replacing Character, so only the constructor decides which character
        /// a test inspects.
        /// </summary>
        public void SetCharacter(ICharacterController character)
        {
            throw new NotImplementedException();
        }

        public void SetSpawnPoint(ISpawnLocation spawnPoint)
        {
            throw new NotImplementedException();
        }

        public void SetTeam(ITeamOptionModel team)
        {
            throw new NotImplementedException();
        }

        public void SetVisualOption(IVisualOptionModel value)
        {
            throw new NotImplementedException();
        }

        public void DoDestroy()
        {
            throw new NotImplementedException();
        }

        public void RequestRemoval()
        {
            throw new NotImplementedException();
        }

        public void RemoveCharacterImmediately()
        {
            throw new NotImplementedException();
        }

        public void HandleLevelReset()
        {
            throw new NotImplementedException();
        }

        public void SpawnForceInstant(Transform target)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Spawn calls throw as well, so the mock cannot be spawned through this interface.
        /// </summary>
        public void SpawnStart()
        {
            throw new NotImplementedException();
        }

        #endregion Public Methods and Operators

        /// <summary>
        /// Declared outside the region but behaves like the rest: it throws.
        /// </summary>
        public void SetWorldInteractionObject(IWorldInteraction value)
        {
            throw new NotImplementedException();
        }
    }
}
