/*
 * Manages the item held by one hand side of a character. Pickup starts an ItemPickupRetriever that
 * pulls the item in, and completion arrives later through its WhenPickedUp stream. InstantPickup
 * skips the retriever and completes at once. On completion the character's blackboard entry is
 * updated and the item receives CreateJointToItem, which attaches it to the hold point with a
 * SpringJoint. Dropping, passing to another hand and switching between single- and dual-handed use
 * all release the item, and a dropped held item cannot be taken again for a short grace period.
 */
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

public class ItemPickup : IItemPickup {
    /// <summary>
    /// Grace period in seconds during which PrevItemGracePeriod reports the last dropped item as
    /// ignorable.
    /// </summary>
    const float TimeIgnoreWeaponAfterDrop = 0.5f;

    readonly ICharacterController _character;
    readonly Transform _itemHoldPointTransform;
    readonly GameObject _itemHoldPointGameObject;

    readonly ISubject<IUsableItemController> _whenTooFar = new Subject<IUsableItemController>();
    SpringJoint _spring;
    /// <summary>
    /// Drop time and identity of the last item held as an object, set only in DetachItem.
    /// </summary>
    float _timeItemDropped;
    IUsableItemController _prevHeldItem;
    IItemPickupRetriever _itemPickupRetriever;
    /// <summary>
    /// Right and Both write blackboard slot 0, Left writes slot 1.
    /// </summary>
    readonly CharacterArm _handSide;
    /// <summary>
    /// Set by CreateJointToItem and handed on by PassItemTo, so it holds the settings of the last
    /// joint built.
    /// </summary>
    IPickupInfo _info;

    public ItemPickup(
        Transform itemHoldPointTransform,
        ICharacterController character,
        CharacterArm handSide) {
        _itemHoldPointTransform = itemHoldPointTransform;
        _itemHoldPointGameObject = itemHoldPointTransform.gameObject;
        _character = character;
        _handSide = handSide;
    }

    public IUsableItemController Item { get; private set; }
    public ItemPickupState CurrentState { get; private set; }
    public float TimeItemPickupStarted { get; private set; }

    public IObservable<IUsableItemController> WhenTooFar {
        get {
            return _whenTooFar;
        }
    }

    /// <summary>
    /// Only starts the pickup; Item is set at once, but the state reaches PickupComplete only when
    /// the retriever reports WhenPickedUp.
    /// </summary>
    public void Pickup(IUsableItemController item, bool forcePickup = false) {
        Item = item;
        TimeItemPickupStarted = Time.time;
        CurrentState = ItemPickupState.PickupStarted;
        Item.PickupStarted(CreatePickupJoint(item, forcePickup), _character, _handSide);
    }

    /// <summary>
    /// The item is moved onto the hold point and completed immediately, with this hand side passed
    /// as the override.
    /// </summary>
    public void InstantPickup(IUsableItemController item) {
        Item = item;
        CurrentState = ItemPickupState.PickupInstant;
        Item.MyTransform.position = _itemHoldPointTransform.position;

        HandlePickedUpItem(Item, _handSide);
    }

    /// <summary>
    /// With pickup false the item is released, but the spring joint is left in place.
    /// </summary>
    public void SingleHandedToDualHanded(IUsableItemController item, bool pickup) {
        if (pickup) {
            Item = item;
            CurrentState = ItemPickupState.SH2DH_Owned;
            Item.HeldHandChange(_handSide, true);
        }
        else {
            Item.HeldHandChange(_handSide, false);
            CurrentState = ItemPickupState.SH2DH_Given;
            Item = null;
        }
    }

    /// <summary>
    /// The other pickup receives the item and joint settings first; this side then detaches without
    /// dropping, so the item is never let go between hands.
    /// </summary>
    public void PassItemTo(IItemPickup otherPickup) {
        otherPickup.ReceivePrevDuelWieldedItem(Item, _info);
        Item.HeldHandChange(_handSide, false);
        DetachItem(false);
    }

    public void ReceivePrevDuelWieldedItem(IUsableItemController item, IPickupInfo info) {
        Item = item;
        Item.HeldHandChange(_handSide, true);
        CreateJointToItem(Item, info);
    }

    /// <summary>
    /// With drop false only the joint is removed and the grace period recorded; the blackboard, the
    /// item's Drop and the state are left alone.
    /// </summary>
    public void DetachItem(bool drop = true) {
        if (Item != null) {
            Object.Destroy(_spring);
            if (drop) {
                
                // UPDATE BLACKBOARD
                if (_handSide == CharacterArm.Both 
                    || _handSide == CharacterArm.Right) {
                    // ItemType.None clears slot 0 for this item.
                    Blackboard.GetCharacter(_character.BlackboardKey)
                    .SetHeldWeapon(ItemType.None, Item.BlackboardKey, 0);
                }
                else if (_handSide == CharacterArm.Left) {
                    Blackboard.GetCharacter(_character.BlackboardKey)
                    .SetHeldWeapon(ItemType.None, Item.BlackboardKey, 1);
                }
                
                Item.Drop(_character);
                CurrentState = ItemPickupState.Drop;
            }
            // Only items held as objects start the grace period, so hand items such as fists can
            // be taken again at once.
            if (Item.HeldType == HeldType.Held) {
                _timeItemDropped = Time.time;
                _prevHeldItem = Item;
            }
            Item = null;
        }
    }

    public void CancelPickupAndDrop() {
        // The retriever is destroyed first so a late WhenPickedUp cannot complete a pickup that is
        // being cancelled.
        if (_itemPickupRetriever != null) {
            _itemPickupRetriever.Destroy();
            _itemPickupRetriever = null;
        }

        if (Item != null) {
            Item.PickupCancel();
            DetachItem();
        }
    }

    /// <summary>
    /// Example: dropped at 10.0 s, a check at 10.3 s gives 0.3 &lt; 0.5 and returns true, while one
    /// at 10.5 s returns false. Any other item always returns false.
    /// </summary>
    public bool PrevItemGracePeriod(IUsableItemController checkItem) {
        if (checkItem == _prevHeldItem) {
            float ElapsedTime = Time.time - _timeItemDropped;
            if (ElapsedTime < TimeIgnoreWeaponAfterDrop) {
                return true;
            }
        }
        return false;
    }

    IItemPickupRetriever CreatePickupJoint(IUsableItemController item, bool forcePickup) {
        _itemPickupRetriever = new ItemPickupRetriever(item, _itemHoldPointTransform, _character.MyRigidbody);
        // The lambda leaves sideOverride at its default of CharacterArm.Null.
        _itemPickupRetriever.WhenPickedUp.Subscribe(x => HandlePickedUpItem(x));
        
        if (!forcePickup) {
            // A forced pickup does not forward the retriever's too-far signal, so WhenTooFar stays
            // silent for it.
            _itemPickupRetriever.WhenTooFar.Subscribe(_whenTooFar);
        }

        return _itemPickupRetriever;
    }

    void HandlePickedUpItem(
        IUsableItemController item,
        CharacterArm sideOverride = CharacterArm.Null) {

        // update blackboard
        if (_character.IsBlackboardSet) {
            if (_handSide == CharacterArm.Right
                || _handSide == CharacterArm.Both) {
                Blackboard.GetCharacter(_character.BlackboardKey)
                    .SetHeldWeapon(item.MyItemType, item.BlackboardKey, 0); // 0 = main weapon
            }
            else if (_handSide == CharacterArm.Left) {
                Blackboard.GetCharacter(_character.BlackboardKey)
                    .SetHeldWeapon(item.MyItemType, item.BlackboardKey, 1); // 1 = off
            }
        }

        // change state of item
        item.PickupComplete(_character, _itemHoldPointTransform, CreateJointToItem, sideOverride);
        CurrentState = ItemPickupState.PickupComplete;
    }

    void CreateJointToItem(
        IUsableItemController item,
        IPickupInfo info) {

        _info = info;
        
        // Move item holding transform to item's target position to create joint as needed... This action should work as long as the item's target position is relative to the item's primary collider and not its mesh center. Since the joint hanger for the item resets the it's connection to the item since they are both RigidBody objects (when picking up items).
        Vector3 heldPosition = _itemHoldPointTransform.position;
                
        // The hold point is moved so the joint is created with both ends at the same place; its
        // position is restored below.
        _itemHoldPointTransform.position = item.JointConnection.position;
        
        _spring = _itemHoldPointGameObject.AddComponent<SpringJoint>();
        _spring.spring = info.HeldSpringStrength;
        _spring.damper = info.HeldSpringDamper;
        _spring.minDistance = info.HeldSpringMinDistance;
        _spring.maxDistance = info.HeldSpringMaxDistance;
        // Turning auto configuration off makes Unity keep the connectedAnchor set below instead of
        // computing one from the current positions.
        _spring.autoConfigureConnectedAnchor = false;
        _spring.anchor = new Vector3(0, 0, 0);
        // connectedAnchor is read in the connected body's local space, and here it comes from
        // JointConnection's position relative to its parent.
        _spring.connectedAnchor = item.JointConnection.localPosition;
        _spring.connectedBody = item.MyRigidbody;

        // Move back transforms:
        _itemHoldPointTransform.position = heldPosition;
    }
}
