/*
 * Tracks what each of a character's two hands holds and moves items into, out of and between them,
 * through two IItemPickup objects that Setup builds on the view's weapon pivots. PickupItem and
 * DetachItem choose between one-hand, two-hand and pass-to-the-other-hand handling. For an item
 * held in both hands, they keep _duelWieldHeldArm naming the hand whose pickup primarily holds it.
 * Each pickup or drop is reported to the fist manager and published through Subjects, including
 * the hand connection transform each hand should move to. Subclasses turn input into calls through
 * the empty virtual hooks and keep the hand-open flags; Setup must run before any pickup, detach
 * or grace-period call, since those use the pickups it creates.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;

internal abstract class PickupManagerBase : IItemPickupManager
{
    #region Constants

    /// <summary>
    /// Compared against the squared rigidbody speed, so no square root is taken; 250 lets through
    /// speeds below about 15.8 units per second unless the pickup is forced.
    /// </summary>
    const float MaxVelForPickupSquared = 250;

    #endregion

    /// <summary>
    /// Set by subclasses from grab input; GiveItem refuses while either is true, and
    /// HandleWhenHandOpen publishes the current value.
    /// </summary>
    protected bool HandOpenLeft;
    protected bool HandOpenRight;
    
    /// <summary>
    /// What each hand is reaching for or attached to; set by SetHandParentTarget and by subclasses,
    /// so while reaching it can differ from ItemLeft or ItemRight.
    /// </summary>
    protected IUsableItemController CurrentHandTargetLeft;
    protected IUsableItemController CurrentHandTargetRight;
    
    protected float _handRotationCurrentLeft;
    protected float _handRotationCurrentRight;

    protected ICharacterController Character;
    protected ICharacterViewController View;

    protected IItemPickup ItemPickupLeft;
    protected IItemPickup ItemPickupRight;

    /// <summary>
    /// PickupItem with Both sets this to Right; DetachItem reads it to pick which pickup holds a
    /// shared item and flips it when that hand lets go.
    /// </summary>
    CharacterArm _duelWieldHeldArm = CharacterArm.Left;

    /// <summary>
    /// Holds the subscriptions to both pickups' WhenTooFar streams, added in Setup.
    /// </summary>
    readonly List<System.IDisposable> _pickupSubs = new List<System.IDisposable>();
    readonly IFistManager _fistManager;
    
    /// <summary>
    /// Exposed read-only through the When... properties below; subclasses push into the hand-target
    /// subjects directly.
    /// </summary>
    protected readonly ISubject<IUsableItemController> _whenWeaponReleased = new Subject<IUsableItemController>();
    protected readonly ISubject<IUsableItemController> _whenItemSet = new Subject<IUsableItemController>();
    protected readonly ISubject<bool> _whenHandOpenLeft = new Subject<bool>();
    protected readonly ISubject<bool> _whenHandOpenRight = new Subject<bool>();

    protected readonly ISubject<Transform> _whenHandTargetChangeLeft = new Subject<Transform>();
    protected readonly ISubject<Transform> _whenHandTargetChangeRight = new Subject<Transform>();

    protected PickupManagerBase(IFistManager fistManager)
    {
        _fistManager = fistManager;
    }

    /// <summary>
    /// Null before Setup has created the left pickup; otherwise whatever that pickup reports as its
    /// item.
    /// </summary>
    public IUsableItemController ItemLeft
    {
        get
        {
            return ItemPickupLeft != null ? ItemPickupLeft.Item : null;
        }
    }

    public IUsableItemController ItemRight
    {
        get
        {
            return ItemPickupRight != null ? ItemPickupRight.Item : null;
        }
    }

    /// <summary>
    /// Reports NotSet until Setup has created the pickup.
    /// </summary>
    public ItemPickupState ItemPickupStateLeft
    {
        get
        {
            return (ItemPickupLeft == null) ? ItemPickupState.NotSet : ItemPickupLeft.CurrentState;
        }
    }

    public ItemPickupState ItemPickupStateRight
    {
        get
        {
            return (ItemPickupRight == null) ? ItemPickupState.NotSet : ItemPickupRight.CurrentState;
        }
    }

    public bool HoldGrabActiveLeft { get; protected set; }
    public bool HoldGrabActiveRight { get; protected set; }
    public bool PressGrabActiveLeft { get; protected set; }
    public bool PressGrabActiveRight { get; protected set; }

    public IObservable<IUsableItemController> WhenWeaponReleased
    {
        get
        {
            return _whenWeaponReleased;
        }
    }

    public IObservable<IUsableItemController> WhenItemSet
    {
        get
        {
            return _whenItemSet;
        }
    }

    public IObservable<bool> WhenHandOpenLeft
    {
        get
        {
            return _whenHandOpenLeft;
        }
    }

    public IObservable<bool> WhenHandOpenRight
    {
        get
        {
            return _whenHandOpenRight;
        }
    }

    public IObservable<Transform> WhenHandTargetChangeLeft
    {
        get
        {
            return _whenHandTargetChangeLeft;
        }
    }

    public IObservable<Transform> WhenHandTargetChangeRight
    {
        get
        {
            return _whenHandTargetChangeRight;
        }
    }

    /// <summary>
    /// Each pickup's WhenTooFar is routed to HandlePickupItemTooFar with its own arm, so the
    /// subclass decides what a too-far item means. The fist manager gets both pickups and
    /// SetHandParentTarget as a callback, so it can retarget the hands itself.
    /// </summary>
    public void Setup(ICharacterController character, ICharacterViewController view)
    {
        Character = character;
        View = view;

        ItemPickupLeft = new ItemPickup(View.WeaponPivotLeft.transform, character, CharacterArm.Left);
        ItemPickupRight = new ItemPickup(View.WeaponPivotRight.transform, character, CharacterArm.Right);

        _pickupSubs.Add(ItemPickupLeft.WhenTooFar.Subscribe(x =>
        {
            HandlePickupItemTooFar(CharacterArm.Left);
        }));

        _pickupSubs.Add(ItemPickupRight.WhenTooFar.Subscribe(x =>
        {
            HandlePickupItemTooFar(CharacterArm.Right);
        }));

        _fistManager.Setup(character.MyCollider, ItemPickupLeft, ItemPickupRight, SetHandParentTarget);
    }

    public void GiveItem(IUsableItemController value, CharacterArm side)
    {
        // Acts only when neither hand is open, the right hand holds an item of HeldType.Hand, the
        // item is outside both pickups' grace periods, and the item allows pickup by this
        // character; otherwise nothing happens.
        if (HandOpenLeft == false && HandOpenRight == false && ItemRight != null && ItemRight.HeldType == HeldType.Hand && PrevItemGracePeriod(value) == false && value.CheckIfPickupAllowed(Character))
        {
            // Right goes first, so the left call finds the item already in the right hand
            // (otherItem == value) and takes the dual-handed path, which sets _duelWieldHeldArm to
            // Right. Each call checks the item's speed on its own.
            PickupItem(CharacterArm.Right, value);
            PickupItem(CharacterArm.Left, value);
        }
    }

    public virtual void DestroyImmediately()
    {
        
    }

    /// <summary>
    /// For Both with one shared item, the item comes from the arm in _duelWieldHeldArm; for Both
    /// with two different items, each side is detached separately with enableFist forced to true.
    /// </summary>
    public void DetachItem(CharacterArm side, bool enableFist = true, bool soundPlay = true)
    {
        IUsableItemController item;
        
        if(side == CharacterArm.Both)
        {
            if(ItemLeft == ItemRight)
            {
                item = _duelWieldHeldArm == CharacterArm.Left ? ItemLeft : ItemRight;
            }
            else
            {
                DetachItem(CharacterArm.Left, true);
                DetachItem(CharacterArm.Right, true);
                return;
            }
        }
        else
        {
            item = side == CharacterArm.Left ? ItemLeft : ItemRight;
        }

        
        
        IItemPickup itemPickup = side == CharacterArm.Left ? ItemPickupLeft : ItemPickupRight;

        // Only HeldType.Held items reach the drop path; any other item, or an empty hand, just
        // gets its fist turned back on and keeps what it holds.
        if (item != null && item.HeldType == HeldType.Held)
        {
            IItemPickup otherItemPickup;
            CharacterArm oppositeSide;
            
            if (side == CharacterArm.Both)
            {
                //This should only ever be called if it is duel wielding. The DetachItem(Side, bool) method should
                //catch it before. However, better safe than sorry...
                if (ItemLeft == ItemRight)
                {
                    ItemPickupLeft.CancelPickupAndDrop();
                    ItemPickupRight.CancelPickupAndDrop();
                }
                else
                {
                    Debug.LogError("DetachItem BOTH called but not double handed with single weapon.");
                }
            }
            else if (ItemLeft == ItemRight)
            {
                if (_duelWieldHeldArm == side)
                {
                    otherItemPickup = side == CharacterArm.Left ? ItemPickupRight : ItemPickupLeft;
                    oppositeSide = side == CharacterArm.Left ? CharacterArm.Right : CharacterArm.Left;

                    itemPickup.PassItemTo(otherItemPickup);

                    _duelWieldHeldArm = oppositeSide;
                }
                else
                {
                    itemPickup.SingleHandedToDualHanded(item, false);
                }
            }
            else
            {
                itemPickup.CancelPickupAndDrop();
            }

            // Runs in every drop branch, including the pass-to-other-hand case where the item is
            // still held, so subscribers are told whenever a hand lets go.
            _fistManager.HandleItemDropped(item);
            _whenWeaponReleased.OnNext(item);

            // Callers pass false to keep this hand's fist off; the branch below turns the fist on
            // regardless of enableFist.
            if (enableFist)
                _fistManager.SetEnabled(true, side);
        }
        else
        {
            _fistManager.SetEnabled(true, side);
        }
    }

    public void HandleDeath()
    {
        _fistManager.HandleDeath();
    }

    /// <summary>
    /// Publishes the current flag without changing it; Both or any other arm publishes nothing.
    /// </summary>
    public void HandleWhenHandOpen(CharacterArm side)
    {
        if (side == CharacterArm.Left)
            _whenHandOpenLeft.OnNext(HandOpenLeft);
        else if (side == CharacterArm.Right)
            _whenHandOpenRight.OnNext(HandOpenRight);
    }

    /// <summary>
    /// Items moving too fast are refused unless forcePickup is set and go to
    /// HandlePickupItemTooFast. Each accepted path turns off the fist on that side, attaches the
    /// item, sets hand targets, then notifies the fist manager and WhenItemSet. The item and its
    /// MyRigidbody are read before any other check.
    /// </summary>
    public void PickupItem(CharacterArm side, IUsableItemController item, bool forcePickup = false, bool soundPlay = true)
    {
        IItemPickup itemPickup;
        IUsableItemController otherItem;
        CharacterArm oppositeSide;

        var oldVel = item.MyRigidbody.velocity;
     
        // E.g. velocity (10, 0, 10) has squared length 200 and passes; (12, 0, 12) gives 288 and
        // is refused.
        if(oldVel.sqrMagnitude < MaxVelForPickupSquared || forcePickup)
        {
            // Clears any HeldType.Held items from both hands; the right pickup then takes the item
            // and becomes the held arm, and the left joins as a second grip. This path passes
            // false to Pickup whatever forcePickup is.
            if (side == CharacterArm.Both)
            {
                if (ItemPickupLeft.Item != null && ItemPickupLeft.Item.HeldType == HeldType.Held)
                    ItemPickupLeft.DetachItem(true);

                if (ItemPickupRight.Item != null && ItemPickupRight.Item.HeldType == HeldType.Held)
                    ItemPickupRight.DetachItem(true);

                _fistManager.SetEnabled(false, side);

                ItemPickupRight.Pickup(item, false);
                _duelWieldHeldArm = CharacterArm.Right;

                ItemPickupLeft.SingleHandedToDualHanded(item, true);

                SetHandParentTarget(CharacterArm.Left, item);
                SetHandParentTarget(CharacterArm.Right, item);

                _fistManager.HandleItemPickedUp(item);
                _whenItemSet.OnNext(item);
            }
            else
            {
                itemPickup = side == CharacterArm.Left ? ItemPickupLeft : ItemPickupRight;
                otherItem = side == CharacterArm.Left ? ItemRight : ItemLeft;
                oppositeSide = side == CharacterArm.Left ? CharacterArm.Right : CharacterArm.Left;
                
                // Drops any HeldType.Held item already in this hand before taking the new one.
                if (itemPickup.Item != null && itemPickup.Item.HeldType == HeldType.Held)
                {
                    itemPickup.DetachItem(true);
                }

                _fistManager.SetEnabled(false, side);

                // If the other hand already holds this same item, this hand joins it as a second
                // grip and the other hand becomes the held arm; otherwise it is an ordinary
                // one-hand pickup.
                if (otherItem != item)
                {
                    itemPickup.Pickup(item, forcePickup);
                }
                else
                {
                    itemPickup.SingleHandedToDualHanded(item, true);
                    
                    _duelWieldHeldArm = oppositeSide;
                }

                SetHandParentTarget(side, item);

                _fistManager.HandleItemPickedUp(item);
                _whenItemSet.OnNext(item);
            }
        }
        else
        {
            HandlePickupItemTooFast(side);
        }
    }

    public bool PrevItemGracePeriod(IUsableItemController checkItem)
    {
        // True when either pickup still reports checkItem as within its grace period.
        if (ItemPickupLeft.PrevItemGracePeriod(checkItem) || ItemPickupRight.PrevItemGracePeriod(checkItem))
            return true;

        return false;
    }

    public virtual void GrabInput(CharacterArm side, float value)
    {

    }

    public virtual void ActionThreeInput(float value)
    {

    }

    public void SetCharacterColor(Color value)
    {
        _fistManager.SetCharacterColor(value);
    }

    public virtual void ItemPickupTouched(IUsableItemController value)
    {

    }

    public virtual void ItemPickupExited(IUsableItemController value)
    {

    }

    protected virtual void HandlePickupItemTooFar(CharacterArm side)
    {

    }

    protected virtual void HandlePickupItemTooFast(CharacterArm side)
    {

    }

    /// <summary>
    /// Left, Right or Both; each side it touches stores the target and publishes that side's hand
    /// connection transform, so target must not be null. Also handed to the fist manager in Setup.
    /// </summary>
    void SetHandParentTarget(CharacterArm side, IUsableItemController target)
    {
        if (side == CharacterArm.Left || side == CharacterArm.Both)
        {
            CurrentHandTargetLeft = target;
            _whenHandTargetChangeLeft.OnNext(target.HandConnectionLeft);
        }

        if (side == CharacterArm.Right || side == CharacterArm.Both)
        {
            CurrentHandTargetRight = target;
            _whenHandTargetChangeRight.OnNext(target.HandConnectionRight);
        }
    }
}
