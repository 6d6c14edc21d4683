/*
 * Sits between a character and an item pickup manager. It routes aiming, movement, action and grab
 * input to the items held in each hand, and relays the pickup manager's item and hand events
 * through its own subjects. Each fixed step it also positions and yaws the hand hinge anchors from
 * the held items' offsets and the latest aim input. Which items are held lives in the pickup
 * manager; this class keeps only the last inputs and the running hand rotation angles. Setup must
 * come before SetView, because SetView hands the stored character to the pickup manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class CharacterItemManager : IActionReceiverItem, ICharacterItemManager
{
    #region Setup

    /// <summary>
    /// Subscriptions made in the constructor that forward pickup manager events; they are disposed
    /// and cleared in DestroyImmediately.
    /// </summary>
    private readonly List<IDisposable> _subs = new List<IDisposable>();
    private ICharacterController _character;
    private ICharacterViewController _view;

    private readonly IItemPickupManager _pickupManager;
    private bool _active;

    public CharacterItemManager(IItemPickupManager pickupScheme)
    {
        _pickupManager = pickupScheme;

        // The subject fields are created by their initializers before this body runs, so each
        // pickup manager stream can be subscribed with a subject as its observer; every value it
        // emits is re-emitted on the matching public observable of this class.
        _subs.Add(_pickupManager.WhenWeaponReleased.Subscribe(_whenItemReleased));
        _subs.Add(_pickupManager.WhenItemSet.Subscribe(_whenItemSet));
        _subs.Add(_pickupManager.WhenHandOpenLeft.Subscribe(_whenHandOpenLeft));
        _subs.Add(_pickupManager.WhenHandOpenRight.Subscribe(_whenHandOpenRight));
        _subs.Add(_pickupManager.WhenHandTargetChangeLeft.Subscribe(_whenHandTargetChangeLeft));
        _subs.Add(_pickupManager.WhenHandTargetChangeRight.Subscribe(_whenHandTargetChangeRight));
    }

    /// <summary>
    /// Hand items and pickup states are read live from the pickup manager, so they change as soon
    /// as it picks up or drops; the code below treats ItemLeft == ItemRight as one item held in
    /// both hands.
    /// </summary>
    public IUsableItemController ItemLeft
    {
        get { return _pickupManager.ItemLeft; }
    }

    public IUsableItemController ItemRight
    {
        get { return _pickupManager.ItemRight; }
    }

    public ItemPickupState ItemPickupStateLeft
    {
        get { return _pickupManager.ItemPickupStateLeft; }
    }

    public ItemPickupState ItemPickupStateRight
    {
        get { return _pickupManager.ItemPickupStateRight; }
    }

    private readonly ISubject<IUsableItemController> _whenItemSet = new Subject<IUsableItemController>();

    public IObservable<IUsableItemController> WhenItemSet
    {
        get { return _whenItemSet; }
    }

    private readonly ISubject<IUsableItemController> _whenItemReleased = new Subject<IUsableItemController>();

    public IObservable<IUsableItemController> WhenItemReleased
    {
        get { return _whenItemReleased; }
    }

    private readonly ISubject<bool> _whenHandOpenLeft = new Subject<bool>();

    public IObservable<bool> WhenHandOpenLeft
    {
        get { return _whenHandOpenLeft; }
    }

    private readonly ISubject<bool> _whenHandOpenRight = new Subject<bool>();

    public IObservable<bool> WhenHandOpenRight
    {
        get { return _whenHandOpenRight; }
    }

    private readonly ISubject<Transform> _whenHandTargetChangeLeft = new Subject<Transform>();

    public IObservable<Transform> WhenHandTargetChangeLeft
    {
        get { return _whenHandTargetChangeLeft; }
    }

    private readonly ISubject<Transform> _whenHandTargetChangeRight = new Subject<Transform>();

    public IObservable<Transform> WhenHandTargetChangeRight
    {
        get { return _whenHandTargetChangeRight; }
    }

    public void Setup(ICharacterController character)
    {
        _character = character;
    }

    /// <summary>
    /// Needs Setup first: the pickup manager receives _character as stored at this moment, which is
    /// null if Setup has not run.
    /// </summary>
    public void SetView(ICharacterViewController view)
    {
        _view = view;
        _pickupManager.Setup(_character, view);
    }
    
    #endregion

    #region Update
    
    /// <summary>
    /// A two-handed item is reparented once, through the left branch.
    /// </summary>
    public void SetParent(Transform newParent)
    {
        if (ItemLeft != null)
        {
            ItemLeft.MyTransform.parent = newParent;
        }

        if (ItemRight != null && ItemLeft != ItemRight)
        {
            ItemRight.MyTransform.parent = newParent;
        }
    }

    /// <summary>
    /// Order matters: PositionHands writes each hinge anchor from scratch and RotateHands then
    /// rotates that fresh anchor, so the yaw is applied once per step instead of compounding on the
    /// previous step's anchor.
    /// </summary>
    public void MyFixedUpdate()
    {
        if (Locator.GlobalSettings.GrabActionAutoThrow)
        {
            CheckGrabActionAutoThrow();
        }

        PositionHands();
        RotateHands();
    }

    /// <summary>
    /// When an item is held, either stored action input passes half (for example 0.6), a grab is
    /// pressed and the pickup manager is the V3 type, the left item's vertical velocity is cleared
    /// and the left grab is released with input 0.
    /// </summary>
    private void CheckGrabActionAutoThrow()
    {
        if (ItemLeft != null || ItemRight != null)
        {
            if (_actionInputLeft > 0.5f || _actionInputRight > 0.5f)
            {
                if (_pickupManager.PressGrabActiveLeft || _pickupManager.PressGrabActiveRight)
                {
                    PickupManagerGrabbyHandsV3 grabby = _pickupManager as PickupManagerGrabbyHandsV3;

                    if (grabby != null)
                    {
                        Vector3 noVelocity = _pickupManager.ItemLeft.MyRigidbody.velocity;
                        noVelocity.y = 0f;
                        _pickupManager.ItemLeft.MyRigidbody.velocity = noVelocity;

                        _pickupManager.GrabInput(CharacterArm.Left, 0f);
                    }

                }
            }

        }
    }

    public void SetActive(bool value)
    {
        _active = value;
    }

    private float _actionInputRight;
    private float _actionInputLeft;

    private Vector3 _axisInputMovement;
    private Vector3 _axisInputAiming;

    /// <summary>
    /// The aim is stored before the alive check, so CalculateHandRotation keeps seeing the latest
    /// stick value even when no input reaches the items.
    /// </summary>
    public void AxisInput(Vector2 value)
    {
        _axisInputAiming = value;

        if (_character == null || !_character.Statistics.Alive)
        {
            return;
        }

        // The right item, or a two-handed item, receives the raw aim.
        if (ItemRight != null)
        {
            ItemRight.AxisInput(value);
        }

        if (ItemLeft != null && ItemRight != ItemLeft)
        {
            // A separate non-shield left item is steered halfway between its current flat forward
            // and the stick: forward (1,0) with stick (0,1) gives (0.5,0.5), an unnormalised
            // vector. Shields and a zero stick get the value unchanged.
            if (value.magnitude > 0.0f)
            {
                if (ItemLeft.MyItemType != ItemType.Shield)
                {
                    ItemLeft.AxisInput(Vector2.Lerp(new Vector2(ItemLeft.MyTransform.forward.x, ItemLeft.MyTransform.forward.z), value, 0.5f));
                }
                else
                {
                    ItemLeft.AxisInput(value);
                }
            }
            else
            {
                ItemLeft.AxisInput(value);
            }
        }

        // A left item held by hand is also sent the raw aim here, after any value passed above.
        if (ItemLeft != null && ItemLeft.HeldType == HeldType.Hand)
        {
            ItemLeft.AxisInput(value);
        }
    }

    /// <summary>
    /// Movement input reaches only a right item held by hand, through its AxisInput.
    /// </summary>
    public void LowerAxisInput(Vector2 value)
    {
        _axisInputMovement = value;

        if (_character == null || !_character.Statistics.Alive)
        {
            return;
        }

        if (ItemLeft != null && ItemRight != ItemLeft && ItemLeft.MyItemType == ItemType.Shield)
        {
        }

        if (ItemRight != null && ItemRight.HeldType == HeldType.Hand)
        {
            ItemRight.AxisInput(value);
        }
    }

    /// <summary>
    /// The value is stored per side for the auto-throw check; any side other than Left, including
    /// Both, is treated as right.
    /// </summary>
    public void ActionInput(CharacterArm side, float value)
    {

        if (_character == null || !_character.Statistics.Alive)
        {
            return;
        }

        if (side == CharacterArm.Left)
        {
            _actionInputLeft = value;

            if (ItemLeft != null)
            {
                ItemLeft.ActionInput(side, _actionInputLeft);
            }
        }
        else
        {
            _actionInputRight = value;

            if (ItemRight != null)
            {
                ItemRight.ActionInput(side, _actionInputRight);
            }
        }
    }

    /// <summary>
    /// Grab input is dropped for a dead or missing character; ActionThreeInput and
    /// SetCharacterColor below forward with no such check.
    /// </summary>
    public void GrabInput(CharacterArm side, float value)
    {
        if (_character == null || !_character.Statistics.Alive)
        {
            return;
        }

        _pickupManager.GrabInput(side, value);
    }

    public void ActionThreeInput(float value)
    {
        _pickupManager.ActionThreeInput(value);
    }

    public void SetCharacterColor(Color value)
    {
        _pickupManager.SetCharacterColor(value);
    }

    /// <summary>
    /// The view's hinge and pivot objects are destroyed before the items are detached, and the
    /// pickup manager's own death handling runs last, even when there is no view.
    /// </summary>
    public void HandleDeath()
    {
        if (_view != null)
        {
            UnityEngine.Object.Destroy(_view.PivotHingeLeft);
            UnityEngine.Object.Destroy(_view.PivotHingeRight);

            UnityEngine.Object.Destroy(_view.WeaponPivotLeft);
            UnityEngine.Object.Destroy(_view.WeaponPivotRight);

            DetachItem(CharacterArm.Both);
        }

        _pickupManager.HandleDeath();
    }

    /// <summary>
    /// Only Left clears the left stored input; Right and Both clear only the right one, while the
    /// pickup manager gets the side unchanged.
    /// </summary>
    public void DetachItem(CharacterArm side)
    {
        if (side == CharacterArm.Left)
        {
            _actionInputLeft = 0f;
        }
        else
        {
            _actionInputRight = 0f;
        }

        _pickupManager.DetachItem(side, true);
    }

    public bool PrevItemGracePeriod(IUsableItemController checkItem)
    {
        return _pickupManager.PrevItemGracePeriod(checkItem);
    }

    public void ItemPickupTouched(IUsableItemController value)
    {
        _pickupManager.ItemPickupTouched(value);
    }

    public void GiveItem(IUsableItemController value, CharacterArm arm = CharacterArm.Both)
    {
        _pickupManager.GiveItem(value, arm);
    }

    public void ItemPickupExited(IUsableItemController value)
    {
        _pickupManager.ItemPickupExited(value);
    }

    /// <summary>
    /// Each side is detached separately so both stored action inputs are cleared.
    /// </summary>
    public void OnJointBreak(float breakForce)
    {
        DetachItem(CharacterArm.Left);
        DetachItem(CharacterArm.Right);
    }

    public bool GameObjectIsHeld(GameObject value)
    {
        return (ItemLeft != null && value == ItemLeft.MyGameObject) || (ItemRight != null && value == ItemRight.MyGameObject);
    }

    /// <summary>
    /// Once the subscriptions are disposed, the public observables stop receiving pickup manager
    /// events.
    /// </summary>
    public void DestroyImmediately()
    {
        _pickupManager.DestroyImmediately();

        for (int i = 0; i < _subs.Count; i++)
        {
            _subs[i].Dispose();
        }
        _subs.Clear();
    }

    #region Utility

    /// <summary>
    /// Scratch vectors for the two-handed blend in PositionHands.
    /// </summary>
    private Vector3 _offset1;
    private Vector3 _offset2;
    private Vector3 _finalOffset;

    private void PositionHands()
    {
        // For one item in both hands, four poses are blended by the item's smoothed inputs: right
        // 1 and left 0 gives HandOffsetBoth2, left 1 and right 0 gives HandOffsetBoth3, both 1
        // gives HandOffsetBoth4, both 0 gives HandOffsetBoth. Each hinge then adds its
        // HandOffsetBase.
        if (ItemLeft == ItemRight)
        {
            if (_view == null || _view.PivotHingeLeft == null || ItemLeft == null)
            {
                Debug.Log("Something null!!! _view = " + _view + ". _view.PivotHingeLeft = " + _view.PivotHingeLeft + ". ItemLeft = " + ItemLeft);
            }

            _offset1 = Vector3.Lerp(ItemLeft.HandOffsetBoth, ItemLeft.HandOffsetBoth2, ItemLeft.SmoothedActionInputRight);
            _offset2 = Vector3.Lerp(_offset1, ItemLeft.HandOffsetBoth3, ItemLeft.SmoothedActionInputLeft);
            _finalOffset = Vector3.Lerp(_offset2, ItemLeft.HandOffsetBoth4, ItemLeft.SmoothedActionInputRight * ItemLeft.SmoothedActionInputLeft);

            _view.PivotHingeLeft.anchor = _finalOffset + ItemLeft.HandOffsetBase;
            _view.PivotHingeRight.anchor = _finalOffset + ItemRight.HandOffsetBase;

            return;
        }

        // With separate items, each hinge lerps between its side's two offsets by that side's
        // smoothed action input, so 0.5 puts it midway, then adds the base offset.
        if (ItemLeft != null)
        {
            _view.PivotHingeLeft.anchor = Vector3.Lerp(ItemLeft.HandOffsetLeft, ItemLeft.HandOffsetLeft2, ItemLeft.SmoothedActionInputLeft) + ItemLeft.HandOffsetBase;
        }

        if (ItemRight != null)
        {
            _view.PivotHingeRight.anchor = Vector3.Lerp(ItemRight.HandOffsetRight, ItemRight.HandOffsetRight2, ItemRight.SmoothedActionInputRight) + ItemRight.HandOffsetBase;
        }
    }

    /// <summary>
    /// Same anchor formula as the one-hand branches of PositionHands, for a given hinge.
    /// </summary>
    private void PositionHandPivot(HingeJoint handPivotHinge, Vector3 handOffset, Vector3 handOffset2, float linearStep, Vector3 handOffsetBase)
    {
        handPivotHinge.anchor = Vector3.Lerp(handOffset, handOffset2, linearStep) + handOffsetBase;
    }

    /// <summary>
    /// Running yaw angles in degrees. The two-handed angle is kept apart from the per-hand ones, so
    /// switching between one and two items resumes from whatever that angle last held.
    /// </summary>
    private float _handRotationLeftCurrent;
    private float _handRotationRightCurrent;
    private float _handRotationBothCurrent;

    private void RotateHands()
    {
        if (ItemLeft == ItemRight)
        {
            if (ItemLeft != null && ItemLeft.HandRotationEnabled)
            {
                _handRotationBothCurrent = CalculateHandRotation(_handRotationBothCurrent, ItemLeft);

                // Angles within 0.01 degrees of zero leave the anchors unrotated.
                if (Mathf.Abs(_handRotationBothCurrent) > 0.01f)
                {
                    // Both anchors turn by the same angle about the character's up direction.
                    _view.PivotHingeLeft.anchor = Quaternion.AngleAxis(_handRotationBothCurrent, _character.MyTransform.up) * _view.PivotHingeLeft.anchor;
                    _view.PivotHingeRight.anchor = Quaternion.AngleAxis(_handRotationBothCurrent, _character.MyTransform.up) * _view.PivotHingeRight.anchor;
                }
            }
        }
        else 
        {
            if (ItemLeft != null && ItemLeft.HandRotationEnabled) 
            {
                _handRotationLeftCurrent = CalculateHandRotation(_handRotationLeftCurrent, ItemLeft);

                if (Mathf.Abs(_handRotationLeftCurrent) > 0.01f) 
                {
                    _view.PivotHingeLeft.anchor = Quaternion.AngleAxis(_handRotationLeftCurrent, _character.MyTransform.up) * _view.PivotHingeLeft.anchor;
                }
            }

            if (ItemRight != null && ItemRight.HandRotationEnabled) 
            {
                _handRotationRightCurrent = CalculateHandRotation(_handRotationRightCurrent, ItemRight);

                if (Mathf.Abs(_handRotationRightCurrent) > 0.01f) 
                {
                    _view.PivotHingeRight.anchor = Quaternion.AngleAxis(_handRotationRightCurrent, _character.MyTransform.up) * _view.PivotHingeRight.anchor;
                }
            }
        }
    }

    /// <summary>
    /// Scratch values reused by CalculateHandRotation.
    /// </summary>
    private Vector3 _tempLocalAimingInputTargetVector;
    private float _tempHandRotationTarget;
    private Vector3 _tempAimingInputTargetVector;
    private float _tempTargetAngle;

    /// <summary>
    /// Moves the given angle toward the yaw of the aim direction relative to the character's
    /// forward, with the target clamped to plus or minus HandRotateMax.
    /// </summary>
    private float CalculateHandRotation(float handRotationCurrent, IUsableItemController item)
    {
        _tempAimingInputTargetVector = Vector3.zero;

        // A stick under 0.05 counts as no aim, and the character's own forward is used instead,
        // which gives a target of zero.
        if (_axisInputAiming.magnitude > 0.05f)
        {
            // Stick x and y map to world x and z.
            _tempAimingInputTargetVector.x = _axisInputAiming.x;
            _tempAimingInputTargetVector.z = _axisInputAiming.y;
        }
        else
        {
            _tempAimingInputTargetVector = _character.MyTransform.forward;
        }

        _tempLocalAimingInputTargetVector = _character.MyTransform.InverseTransformVector(_tempAimingInputTargetVector);

        // Atan2(x, z) measures yaw from local forward, positive toward local +x: a local aim of
        // (1,0,0) gives 90 degrees.
        _tempTargetAngle = Mathf.Atan2(_tempLocalAimingInputTargetVector.x, _tempLocalAimingInputTargetVector.z) * Mathf.Rad2Deg;

        _tempHandRotationTarget = Mathf.Clamp(_tempTargetAngle, -item.HandRotateMax, item.HandRotateMax);

        // The angle moves only while it is more than HandRotateRate from the target, by
        // HandRotateRate * fixedDeltaTime * 20 per step. With a rate of 2 and a 0.02 s step that
        // is 0.8 degrees, and it stops within 2 degrees of the target instead of snapping onto it.
        if (Mathf.Abs(_tempHandRotationTarget - handRotationCurrent) > item.HandRotateRate)
        {
            float delta = item.HandRotateRate * Time.fixedDeltaTime * 20f * Mathf.Sign(_tempHandRotationTarget - handRotationCurrent);

            handRotationCurrent += delta;

            _tempHandRotationTarget = 0f;
        }

        return handRotationCurrent;
    }
    #endregion
    #endregion
}
