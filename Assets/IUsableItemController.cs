/*
 * An item a character can pick up, hold and drop. It exposes its type, mode, held type and current
 * hand side, the same hand offsets and hand-rotation settings that IUsableItemModel declares,
 * smoothed action input per hand, and its transform, rigidbody, colliders and connection points.
 * Pickup is split into PickupStarted, PickupCancel and PickupComplete; Drop and ForceDrop release
 * it, and streams report pickups and drops.
 */
using UnityEngine;
using UniRx;
using System.Collections.Generic;

public interface IUsableItemController : IActionReceiverItem, IObjectController, IMaterialVisualUser {
    ItemType MyItemType { get; }
    ItemMode Mode { get; }

    bool InUse { get; }
    HeldType HeldType { get; }
    IMaterialStateManager MaterialState { get; }

    CharacterArm CurrentHandSide { get; }

    Vector3 HandOffsetBase { get; }
    Vector3 HandOffsetLeft { get; }
    Vector3 HandOffsetLeft2 { get; }

    Vector3 HandOffsetRight { get; }
    Vector3 HandOffsetRight2 { get; }

    Vector3 HandOffsetBoth { get; }
    Vector3 HandOffsetBoth2 { get; }
    Vector3 HandOffsetBoth3 { get; }
    Vector3 HandOffsetBoth4 { get; }
    float SmoothedActionInputLeft { get; }
    float SmoothedActionInputRight { get; }

    Transform MyTransform { get; }
    Rigidbody MyRigidbody { get; }
    GameObject MyGameObject { get; }
    ColliderManager MyCollider { get; }
    Transform JointConnection { get; }
    Transform HandConnectionRight { get; }
    Transform HandConnectionLeft { get; }
    bool HandRotationEnabled { get; }
    float HandRotateRate { get; }
    float HandRotateMax { get; }

    int BlackboardKey { get; }
    /// <summary>
    /// A list, so more than one character can be listed as owner at the same time.
    /// </summary>
    List<ICharacterController> Owners { get; }


    IObservable<Unit> WhenDropped { get; }
    IObservable<ICharacterController> WhenPickedUp { get; }



    void SetPickupAllowed(bool value);
    /// <summary>
    /// Asks whether the given character may pick the item up, alongside the general switch set by
    /// SetPickupAllowed.
    /// </summary>
    bool CheckIfPickupAllowed(ICharacterController newOwner);

    /// <summary>
    /// setEnabled turns the blacklist entry for that player on or off.
    /// </summary>
    void BlacklistPickup(IPlayerController player, bool setEnabled);
    void PickupStarted(IItemPickupRetriever pickup, ICharacterController newOwner, CharacterArm handSide);
    void PickupCancel();
    /// <summary>
    /// createJointToItem is called with an item and pickup info; handOverride defaults to
    /// CharacterArm.Null when left out.
    /// </summary>
    void PickupComplete(ICharacterController character, Transform heldPivot, System.Action<IUsableItemController, IPickupInfo> createJointToItem, CharacterArm handOverride = CharacterArm.Null);
    void Drop(ICharacterController prevOwner);
    void ForceDrop();
    /// <summary>
    /// added tells whether the hand on that side is being added or removed.
    /// </summary>
    void HeldHandChange(CharacterArm side, bool added);
    /// <summary>
    /// Unlike the SetIgnoreCollision overloads, this one takes a time for how long collision is
    /// ignored.
    /// </summary>
    void IgnoreCollisionForTime(ColliderManager collider, float time);
    void SetIgnoreCollision(Collider collider, bool value);
    void SetIgnoreCollision(ColliderManager collider, bool value);

    void SetEnabled(bool value);
    void MyDestroy();
    void SetCharacterColor(Color value);
}
