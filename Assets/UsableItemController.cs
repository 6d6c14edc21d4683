/*
 * Drives a pickable physics item through its pickup, hold and drop cycle. The constructor wires
 * the view's pickup-trigger streams to nearby characters and registers the item on the Blackboard
 * under a key that later calls reuse. A pickup runs PickupStarted, then either PickupCancel or
 * PickupComplete; Drop reverses it per owner. Mode, the Owners list, gravity and which colliders
 * ignore each other are all driven by that sequence, and several owners can hold one item. Delayed
 * collision changes go through one shared pending task, so a newer delayed change replaces an
 * older one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

public class UsableItemController : IActionReceiverItem, IObjectController, IMaterialVisualUser, IUsableItemController {
    protected readonly IUsableItemModel Model;
    protected readonly IUsableItemView View;
    /// <summary>
    /// Holds only the most recent dropper, because Drop clears it before adding.
    /// </summary>
    protected readonly List<ICharacterController> PrevOwner = new List<ICharacterController>();
    private bool _pickupAllowed = true;
    /// <summary>
    /// Seconds to wait after the last owner drops before collisions with that owner are restored.
    /// </summary>
    private float _weaponCollisionDelay = 0.1f;
    /// <summary>
    /// Set in PickupStarted and destroyed in PickupCancel, and only there.
    /// </summary>
    private IItemPickupRetriever _pickupRetriever;
    /// <summary>
    /// Entries are matched against a character through each player's Character property, not the
    /// player itself.
    /// </summary>
    private readonly List<IPlayerController> _pickupBlacklist = new List<IPlayerController>();
    /// <summary>
    /// The one pending delayed collision change; starting another stops this one first.
    /// </summary>
    private Task _dropDelayTask;
    /// <summary>
    /// Optional component; the checks before each use skip it when the GameObject has none.
    /// </summary>
    private SetItemInUseComponents _itemInUseComponents;

    public UsableItemController(IUsableItemModel model, IUsableItemView view, ref IMaterialStateManager materialState) {
        Owners = new List<ICharacterController>();
        Mode = ItemMode.Idle;
        Model = model;
        View = view;
        MaterialState = materialState;
        // The material state is bound to the visual child object, not to the root GameObject.
        MaterialState.Setup(View.VisualObj);
        View.WhenPickupTriggerEntered.Subscribe(PickupTriggerEntered);
        View.WhenPickupTriggerExited.Subscribe(PickupTriggerExited);
        // Registering returns the key that pickup, drop and MyDestroy pass back to the Blackboard.
        BlackboardKey = Blackboard.AddItem(View.MyGameObject, view.MyRigidbody);
        _itemInUseComponents = MyGameObject.GetComponent<SetItemInUseComponents>();
    }

    public ItemType MyItemType {
        get { return Model.MyItemType; }
    }

    public ItemMode Mode { get; protected set; }

    public bool InUse {
        get { return Model.InUse; }
    }

    public HeldType HeldType {
        get { return Model.HeldType; }
    }

    public MaterialType MaterialType {
        get { return Model.MaterialType; }
    }

    public IMaterialStateManager MaterialState { get; private set; }
    public Transform MyTransform { get { return View.MyTransform; } }
    public Rigidbody MyRigidbody { get { return View.MyRigidbody; } }
    public GameObject MyGameObject { get { return View.MyGameObject; } }
    public ColliderManager MyCollider { get { return  View.MyCollider; } }
    public Transform JointConnection { get { return View.JointConnection; } }
    public Transform HandConnectionRight { get { return View.HandConnectionRight; } }
    public Transform HandConnectionLeft { get { return View.HandConnectionLeft; } }
    public bool HandRotationEnabled { get { return Model.HandRotationEnabled; } }
    public float HandRotateRate { get { return Model.HandRotateRate; } }
    public float HandRotateMax { get { return Model.HandRotateMax; } }
    public CharacterArm CurrentHandSide { get; protected set; }
    public Vector3 HandOffsetBase { get { return Model.HandOffsetBase; } }
    public Vector3 HandOffsetLeft { get { return Model.HandOffsetLeft; } }
    public Vector3 HandOffsetLeft2 { get { return Model.HandOffsetLeft2; } }
    public Vector3 HandOffsetRight { get { return Model.HandOffsetRight; } }
    public Vector3 HandOffsetRight2 { get { return Model.HandOffsetRight2; } }
    public Vector3 HandOffsetBoth { get { return Model.HandOffsetBoth; } }
    public Vector3 HandOffsetBoth2 { get { return Model.HandOffsetBoth2; } }
    public Vector3 HandOffsetBoth3 { get { return Model.HandOffsetBoth3; } }
    public Vector3 HandOffsetBoth4 { get { return Model.HandOffsetBoth4; } }

    public float SmoothedActionInputLeft { get; protected set; }
    public float SmoothedActionInputRight { get; protected set; }

    public int BlackboardKey { get; protected set; }

    public List<ICharacterController> Owners { get; private set; }

    private readonly ISubject<Unit> _whenDropped = new Subject<Unit>();
    public IObservable<Unit> WhenDropped {
        get { return _whenDropped; }
    }

    private readonly ISubject<ICharacterController> _whenPickedUp = new Subject<ICharacterController>();
    public IObservable<ICharacterController> WhenPickedUp {
        get { return _whenPickedUp; }
    }


    public virtual void ActionInput(CharacterArm side, float value) {
    }

    public virtual void AxisInput(Vector2 value) {
    }

    public virtual void GrabInput(CharacterArm side, float value) {
    }

    public void SetPickupAllowed(bool value) {
        _pickupAllowed = value;
    }

    /// <summary>
    /// Returns false whenever pickup is disabled; otherwise it scans the blacklist for a player
    /// whose Character is newOwner. An empty blacklist returns true.
    /// </summary>
    public bool CheckIfPickupAllowed(ICharacterController newOwner) {
        if (_pickupAllowed) {
            var containsNewOwner = false;
            for (int i = 0; i < _pickupBlacklist.Count; i++) {
                if (newOwner == _pickupBlacklist[i].Character) {
                    // Pushes the index past any list length so the loop ends at the first match.
                    i = 9001;
                    containsNewOwner = true;
                }
            }
            return !containsNewOwner;
        }
        return false;
    }

    /// <summary>
    /// Adding a player already listed only logs; removing a player not listed leaves the list
    /// unchanged.
    /// </summary>
    public void BlacklistPickup(IPlayerController player, bool setEnabled) {
        if (setEnabled) {
            if (!_pickupBlacklist.Contains(player)) {
                _pickupBlacklist.Add(player);
            } else {
                Debug.Log("Blacklist already contained player.");
            }
        } else {
            _pickupBlacklist.Remove(player);
        }
    }

    public void PickupStarted(IItemPickupRetriever pickup, ICharacterController newOwner, CharacterArm handSide) {
        _pickupRetriever = pickup;
        CurrentHandSide = handSide;
        // If another owner already holds the item, mode and gravity stay as they are, and only the
        // retriever and hand side are recorded for the new grabber.
        if (Mode != ItemMode.InUse) {
            Mode = ItemMode.PickingUp;
            if (Model.HeldType != HeldType.Hand) {
                // Items not held as Hand stop colliding with the grabbing character during pickup;
                // PickupComplete and Drop later restore or reapply this.
                SetIgnoreCollision(newOwner.MyCollider, true);
            }
            View.SetGravity(false);
        } 
    }

    public void PickupCancel() {
        if (_pickupRetriever != null) {
            _pickupRetriever.Destroy();
            _pickupRetriever = null;
        }
        // Mode and gravity reset only when nobody holds the item, so cancelling a second grab
        // leaves a held item in use.
        if (Owners.Count == 0) {
            Mode = ItemMode.Idle;
            View.SetGravity(true);
        }
    }

    public virtual void PickupComplete(ICharacterController newOwner, Transform heldPivot, 
            Action<IUsableItemController, IPickupInfo> createJointToItem, CharacterArm handOverride = CharacterArm.Null) {
        Blackboard.ItemPickedUp(BlackboardKey, newOwner.BlackboardKey);
        if (handOverride != CharacterArm.Null) {
            CurrentHandSide = handOverride;
        }
        Mode = ItemMode.InUse;
        Model.InUse = true;
        MaterialState.SetInUse(true);
        if (_itemInUseComponents) {
            _itemInUseComponents.SetInUse(true);
        }
        // Velocity is cleared before the joint is made, and gravity is turned back on only after
        // the joint exists.
        View.CancelVelocity();
        // The callback receives this controller and the model as the pickup info used to build the
        // joint.
        createJointToItem(this, Model);
        View.SetGravity(true);
        if (!Owners.Contains(newOwner)) {
            Owners.Add(newOwner);
        }
        _whenPickedUp.OnNext(newOwner);
        // With two or more owners, collision is re-enabled for every owner. For example, when a
        // second player completes a grab, both players' colliders collide with the item again.
        if (Owners.Count >= 2 && Model.HeldType != HeldType.Hand) {
            for (int i = 0; i < Owners.Count; i++) {
                SetIgnoreCollision(Owners[i].MyCollider, false);
            }
        }

        // Vibration
        for (int i = 0; i < Owners.Count; i++) {
            if (Owners[i].Vibration != null) {
                Owners[i].Vibration.ItemPickup(CurrentHandSide, MyItemType);
            }
        }
    }

    public virtual void Drop(ICharacterController prevOwner) {
        Blackboard.ItemDropped(BlackboardKey);
        PrevOwner.Clear();
        PrevOwner.Add(prevOwner);
        // The dropper is removed before the vibration loop, so only the owners who remain feel the
        // drop.
        Owners.Remove(prevOwner);
        for (int i = 0; i < Owners.Count; i++) {
            if (Owners[i].Vibration != null) {
                Owners[i].Vibration.ItemDrop(CurrentHandSide);
            }
        }
        if (Owners.Count == 0) {
            Mode = ItemMode.Released;

            // Release speed is boosted by 30 percent, e.g. 2 m/s becomes 2.6 m/s.
            MyRigidbody.velocity *= 1.3f;

            if (Model.HeldType != HeldType.Hand) {
                PrevOwner.ForEach(c => {
                    // Collision with the dropper comes back after _weaponCollisionDelay, not at
                    // once.
                    IgnoreCollision(c.MyCollider, false, _weaponCollisionDelay);
                });
            }
            Model.InUse = false;
            MaterialState.SetInUse(false);
            View.SetDrag(Model.DragIdle, Model.DragAngularIdle);
            if (_itemInUseComponents) {
                _itemInUseComponents.SetInUse(false);
            }
            _whenDropped.OnNext(Unit.Default);
        } else if (Owners.Count == 1 && Model.HeldType != HeldType.Hand) {
            // A single remaining owner of a non-Hand item returns to the no-collision state that a
            // lone holder has.
            SetIgnoreCollision(Owners[0].MyCollider, true);
        }
    }

    public void ForceDrop() {
        // Iterates a copy, so the loop stays valid if each character's Drop changes Owners.
        var playersToDrop = new List<ICharacterController>(Owners);
        foreach (var c in playersToDrop) {
            c.Drop(this);
        }
    }

    /// <summary>
    /// Adding a hand always gives Both. Removing one gives Right only when side is Right; every
    /// other value, including Both and Null, gives Left.
    /// </summary>
    public virtual void HeldHandChange(CharacterArm side, bool added) {
        if (added) {
            CurrentHandSide = CharacterArm.Both;
        } else {
            if (side == CharacterArm.Right) {
                CurrentHandSide = CharacterArm.Right;
            } else {
                CurrentHandSide = CharacterArm.Left;
            }
        }
    }

    public void IgnoreCollisionForTime(ColliderManager collider, float time) {
        // Each call starts its own routine and is not tracked in _dropDelayTask.
        new Task(TempIgnoreRoutine(collider, time), true);
    }

    /// <summary>
    /// Both the ignore and the restore go through IgnoreCollision with zero delay, so each one
    /// replaces any pending delayed change. The routine ends once Time.time reaches the start time
    /// plus the given time.
    /// </summary>
    private IEnumerator TempIgnoreRoutine(ColliderManager collider, float time) {
        IgnoreCollision(collider, true, 0);
        float startTime = Time.time;
        while (startTime + time > Time.time) {
            yield return null;
        }
        IgnoreCollision(collider, false, 0);
    }

    public void SetEnabled(bool value) {
        MyGameObject.SetActive(value);
    }

    /// <summary>
    /// Releases the material state and the Blackboard entry but does not destroy or deactivate the
    /// GameObject.
    /// </summary>
    public virtual void MyDestroy() {
        MaterialState.MyDestroy();
        Blackboard.RemoveItem(BlackboardKey);
    }

    public void SetCharacterColor(Color value) {
        Model.EffectColor = value;
    }

    /// <summary>
    /// Only colliders on the character interaction layer that carry a CharacterIO are told about
    /// the item.
    /// </summary>
    private void PickupTriggerEntered(Collider value) {
        var col = value.gameObject;
        if (col.layer == GameConfig.CharacterInteractionLayer) {
            var character = col.GetComponent<CharacterIO>();
            if (character != null) {
                character.HandleItemPickupTouched(this);
            }
        }
    }

    private void PickupTriggerExited(Collider value) {
        var col = value.gameObject;
        if (col.layer == GameConfig.CharacterInteractionLayer) {
            var character = col.GetComponent<CharacterIO>();
            if (character != null) {
                character.HandleItemPickupExited(this);
            }
        }
    }

    public void SetIgnoreCollision(Collider collider, bool value) {
        View.IgnoreCollision(collider, value);
    }

    public void SetIgnoreCollision(ColliderManager collider, bool value) {
        View.IgnoreCollision(collider, value);
    }

    /// <summary>
    /// Only the latest delayed change survives. A second call inside the delay stops the first
    /// before it applies.
    /// </summary>
    public void IgnoreCollision(Collider collider, bool value, float delay) {
        if (_dropDelayTask != null) {
            _dropDelayTask.Stop();
            _dropDelayTask = null;
        }
        _dropDelayTask = new Task(DropDelayRoutine(collider, value, delay), true);
    }

    public void IgnoreCollision(ColliderManager collider, bool value, float delay) {
        if (_dropDelayTask != null) {
            _dropDelayTask.Stop();
            _dropDelayTask = null;
        }
        _dropDelayTask = new Task(DropDelayRoutine(collider, value, delay), true);
    }

    private IEnumerator DropDelayRoutine(Collider collider, bool value, float delay) {
        yield return new WaitForSeconds(delay);
        // Skips the change if the collider or view has gone by the time the wait ends.
        if (collider != null && View != null) {
            View.IgnoreCollision(collider, value);
        }
    }

    private IEnumerator DropDelayRoutine(ColliderManager collider, bool value, float delay) {
        yield return new WaitForSeconds(delay);
        if (collider != null && View != null) {
            View.IgnoreCollision(collider, value);
        }
    }

    public void AddForce(Vector3 force) {
        View.AddForce(force);
    }

    public bool ObjectCheck(GameObject value) {
        return View.MyGameObject == value;
    }
}
