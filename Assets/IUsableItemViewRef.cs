/*
 * Scene references for a usable item: its type, visual and root objects, pickup trigger,
 * colliders, rigidbodies and connection transforms, with HandleSetupComplete as a setup-complete
 * notice.
 */
using UnityEngine;

public interface IUsableItemViewRef {
    ItemType ItemType { get; }
    GameObject VisualObj { get; }
    TriggerController PickupTrigger { get; }
    GameObject MyGameObject { get; }
    ColliderManager Colliders { get; }
    RigidbodyManagerMB Rigidbodies { get; }
    Transform JointConnection { get; }
    Transform HandConnectionRight { get; }
    Transform HandConnectionLeft { get; }

    void HandleSetupComplete();
}
