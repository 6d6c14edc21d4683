using System;
using UnityEngine;
using UniRx;

namespace Assets.Tests.Integration.Weapon
{
    public class MockCharacterController : MonoBehaviour, ICharacterController, ICharacterStateEvents, ICharacterEvents
    {
        #region Inspector

        /// <summary>
        /// Returned by MyCollider as is; if it is left unassigned in the inspector, callers get
        /// null.
        /// </summary>
        public ColliderManager MyColliderRef;

        public Rigidbody MyRigidbodyRef;

        #endregion Inspector

        /// <summary>
        /// Backing field for IsBlackboardSet; starts false.
        /// </summary>
        private bool isBlackboardSet;

        #region Public Properties

        /// <summary>
        /// This and the other event streams below are never assigned, so they stay null.
        /// </summary>
        public IObservable<Unit> WhenReady { get; private set; }

        public IObservable<ICharacterDamageAssociation> WhenDamageTaken { get; private set; }
        public IObservable<ICharacterDamageAssociation> WhenDeath { get; private set; }
        public IObservable<IUsableItemController> WhenItemSet { get; private set; }
        public IObservable<IUsableItemController> WhenItemReleased { get; private set; }
        public IObservable<IVisualOptionModel> WhenVisualOptionSet { get; private set; }
        public IObservable<ICharacterController> WhenSpawn { get; private set; }
        public IObservable<ICharacterMoneyAssociation> WhenWalletUpdated { get; private set; }
        public IObservable<IUsableItemController> WhenItemTouched { get; private set; }
        public IObservable<IUsableItemController> WhenItemExited { get; private set; }
        public IObservable<Unit> WhenCoinCollected { get; private set; }
        public IObservable<ICharacterController> WhenRemove { get; private set; }
        public IObservable<Transform> WhenUpperRefPointSet { get; private set; }
        /// <summary>
        /// Freely settable and starts at 0; nothing in this class reads it.
        /// </summary>
        public int BlackboardKey { get; set; }

        public int Id { get; private set; }

        /// <summary>
        /// Plain pass-through to isBlackboardSet with no side effects.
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

        /// <summary>
        /// Returns the component's own object, so it is valid for as long as the component exists.
        /// </summary>
        public GameObject MyGameObject
        {
            get
            {
                return gameObject;
            }
        }

        public Transform MyTransform
        {
            get
            {
                return transform;
            }
        }

        public ColliderManager MyCollider
        {
            get
            {
                return MyColliderRef;
            }
        }

        /// <summary>
        /// Returns the inspector reference as is; it is not looked up with GetComponent.
        /// </summary>
        public Rigidbody MyRigidbody
        {
            get
            {
                return MyRigidbodyRef;
            }
        }

        public bool IsPlayerCharacter { get; private set; }
        /// <summary>
        /// Writable from outside and starts false; it is not updated by any method here.
        /// </summary>
        public bool HoldingItem { get; set; }
        public IControlsInputReceiver Input { get; private set; }
        public IVisualOptionModel VisualOption { get; private set; }
        public ICharacterStatisticsController Statistics { get; private set; }
        /// <summary>
        /// ItemLeft and ItemRight are never assigned, so they stay null even while HoldingItem is
        /// true.
        /// </summary>
        public IUsableItemController ItemLeft { get; private set; }
        public IUsableItemController ItemRight { get; private set; }
        /// <summary>
        /// Both pickup states stay at their type's default, since nothing here sets them.
        /// </summary>
        public ItemPickupState ItemPickupStateLeft { get; private set; }
        public ItemPickupState ItemPickupStateRight { get; private set; }
        public Transform HandTargetLeft { get; private set; }
        public Transform HandTargetRight { get; private set; }
        /// <summary>
        /// SpawnPoint stays at its default value, since Spawn throws instead of recording a
        /// position.
        /// </summary>
        public Vector3 SpawnPoint { get; private set; }
        public IVibrationController Vibration { get; private set; }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Every action method from here on throws, so no one of them changes this mock's state.
        /// </summary>
        public void InstantKill()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws, so Vibration stays null.
        /// </summary>
        public void SetVibration(IVibrationController value)
        {
            throw new NotImplementedException();
        }

        public void Remove()
        {
            throw new NotImplementedException();
        }

        public void HandleKillStreakUpdate(int value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws, so this mock can't be used where a move target must be recorded.
        /// </summary>
        public void MoveTo(Transform value)
        {
            throw new NotImplementedException();
        }

        public void GiveEquipment(IEquipmentController value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws, so items cannot be handed over through this method.
        /// </summary>
        public void GiveItem(IUsableItemController item)
        {
            throw new NotImplementedException();
        }

        public void GiveTribeMask(ITribeMaskController value)
        {
            throw new NotImplementedException();
        }

        public void RemoveTribeMask()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Dropping an item throws as well, so the mock has no way to release an item itself.
        /// </summary>
        public void Drop(IUsableItemController value)
        {
            throw new NotImplementedException();
        }

        public void SetIgnoreInput(bool value)
        {
            throw new NotImplementedException();
        }

        public void FaceToward(Transform target)
        {
            throw new NotImplementedException();
        }

        public void Spawn(Vector3 spawnPosition)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws, so VisualOption stays null.
        /// </summary>
        public void SetVisualOption(IVisualOptionModel value)
        {
            throw new NotImplementedException();
        }

        public void ReceiveAward(GameObject value)
        {
            throw new NotImplementedException();
        }

        public void ReceiveResultsFeathers(Transform value)
        {
            throw new NotImplementedException();
        }

        #endregion Public Methods and Operators
    }
}
