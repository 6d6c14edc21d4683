/*
 * Drives the two hands from analog grab input. Pressing opens a hand, drops what it holds unless
 * that is HeldType.Hand, and starts a per-frame reach routine that picks a target among items
 * currently touching the character; releasing picks up that target and closes the hand. Touch and
 * exit calls keep the list of reachable items. With _autoDualWield, the right grab also opens the
 * left hand and its release can put the target into the left as well, so one input can take an
 * item in both hands. Items a hand dropped on the current press are skipped as targets until that
 * hand is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class is an extremely rough, experimental alternative to the standard grabby hands control scheme. It does not
/// physically represent the hands moving through the environment, but should still allow the player to reach independently
/// for items.
/// </summary>
internal class PickupManagerGrabbyHandsV2 : PickupManagerBase
{
    /// <summary>
    /// Seconds. If the other hand started its pickup less than this long ago, a reaching hand
    /// targets that same item to grip it with both. E.g. started at 5.2: at time 6.0 the test is
    /// 5.2 &gt; 5.0 and passes; at 6.3 it fails.
    /// </summary>
    const float DoubleGrabSameWeaponWindow = 1.0f;
    
    /// <summary>
    /// Items in reach; Add does not check for duplicates, and Remove takes out only one occurrence.
    /// </summary>
    readonly List<IUsableItemController> _accessibleItems = new List<IUsableItemController>();
    readonly bool _autoDualWield = true;
    /// <summary>
    /// Reach routine running for each hand, or null; ReachForItem only starts one when this is
    /// null, so each hand has at most one.
    /// </summary>
    Task _reachRoutineLeft;
    Task _reachRoutineRight;

    /// <summary>
    /// Item each hand dropped on its current press; kept out of targeting and cleared when that
    /// hand is released.
    /// </summary>
    IUsableItemController _justDroppedItemLeft;
    IUsableItemController _justDroppedItemRight;

    public PickupManagerGrabbyHandsV2(IFistManager fistManager) : base(fistManager)
    {
        
    }

    /// <summary>
    /// Values above 0.01 count as pressed. Press and release each act only on a change of the
    /// hand-open flag, so a held or repeated value does nothing more.
    /// </summary>
    public override void GrabInput(CharacterArm side, float value)
    {
        if(value > 0.01f)
        {
            GrabInputPressed(side);
        }
        else
        {
            GrabInputReleased(side);
        }
    }

    public override void ItemPickupTouched(IUsableItemController value)
    {
        _accessibleItems.Add(value);
    }

    public override void ItemPickupExited(IUsableItemController value)
    {
        _accessibleItems.Remove(value);
    }

    /// <summary>
    /// A pickup whose item is too far drops it from that hand, with the fist turned back on.
    /// </summary>
    protected override void HandlePickupItemTooFar(CharacterArm side)
    {
        if(side == CharacterArm.Left)
        {
            DetachItem(CharacterArm.Left, true);
        }
        else if(side == CharacterArm.Right)
        {
            DetachItem(CharacterArm.Right, true);
        }
    }

    void ReachForItem(CharacterArm side)
    {
        if(side == CharacterArm.Left)
        {
            if (_reachRoutineLeft == null)
                _reachRoutineLeft = new Task(ReachForItemRoutine(CharacterArm.Left), true);
        }
        else if(side == CharacterArm.Right)
        {
            if (_reachRoutineRight == null)
                _reachRoutineRight = new Task(ReachForItemRoutine(CharacterArm.Right), true);
        }
    }

    void StopReach(CharacterArm side)
    {
        if (side == CharacterArm.Left && _reachRoutineLeft != null)
        {
            _reachRoutineLeft.Stop();
            _reachRoutineLeft = null;
        }
        else if(side == CharacterArm.Right && _reachRoutineRight != null)
        {
            _reachRoutineRight.Stop();
            _reachRoutineRight = null;
        }
    }

    /// <summary>
    /// Loops once per frame while the character is alive and this hand is open. The first rule that
    /// applies wins: the other hand's recent Held pickup; the best-scoring reachable item; or, with
    /// nothing in reach, the item this hand already holds.
    /// </summary>
    IEnumerator ReachForItemRoutine(CharacterArm side)
    {
        IUsableItemController prevClosestItem = null;

        // The other hand's pickup is captured once for the whole routine.
        IItemPickup tempOtherItemPickup = (side == CharacterArm.Left) ? ItemPickupRight : ItemPickupLeft;
        
        bool singleHanded = false;

        while (Character.Statistics.Alive && ((HandOpenLeft && side == CharacterArm.Left) || (HandOpenRight && side == CharacterArm.Right)))
        {
            var tempHeldOtherItem = (side == CharacterArm.Left) ? ItemRight : ItemLeft;

            if (tempHeldOtherItem != null && tempHeldOtherItem.HeldType == HeldType.Held
                        && tempOtherItemPickup.TimeItemPickupStarted > (Time.time - DoubleGrabSameWeaponWindow) 
                        && tempHeldOtherItem != _justDroppedItemLeft && tempHeldOtherItem != _justDroppedItemRight)
            {
                if (side == CharacterArm.Left)
                {
                    _whenHandTargetChangeLeft.OnNext(tempHeldOtherItem.HandConnectionLeft);
                    CurrentHandTargetLeft = tempHeldOtherItem;
                }
                else
                {
                    _whenHandTargetChangeRight.OnNext(tempHeldOtherItem.HandConnectionRight);
                    CurrentHandTargetRight = tempHeldOtherItem;
                }
            }
            else if (_accessibleItems.Count > 0)
            {
                IUsableItemController closestItem = null;
                float closestDistance = 9001;

                for(int i = 0; i < _accessibleItems.Count; i++)
                {
                    float characterFacingItemAngle;

                    if (_accessibleItems[i] != tempHeldOtherItem)
                    {
                        // Score is the angle in degrees from the character's forward to the item
                        // times its distance, lowest wins: an item 2 units away at 30 degrees
                        // scores 60 and loses to one 4 units away at 10 degrees, which scores 40.
                        characterFacingItemAngle = Vector3.Angle(View.MyTransform.forward,
                                                                _accessibleItems[i].MyTransform.position - View.MyTransform.position);

                        var distance = characterFacingItemAngle *
                                                  Vector3.Distance(View.MyTransform.position,
                                                      _accessibleItems[i].MyTransform.position);

                        if ((distance < closestDistance) &&
                            _justDroppedItemLeft != _accessibleItems[i] &&
                            _justDroppedItemRight != _accessibleItems[i])
                        {
                            closestDistance = distance;
                            closestItem = _accessibleItems[i];
                        }
                    }
                    else if(_accessibleItems[i] == tempHeldOtherItem && _accessibleItems.Count == 1 && _justDroppedItemLeft == null && _justDroppedItemRight == null)
                    {
                        closestItem = _accessibleItems[i];
                    }
                    else
                    {
                        singleHanded = true;
                    }
                }

                // If nothing else qualified, target the other hand's item so this hand joins it.
                // Since _autoDualWield is true, drops don't block this; resetting prevClosestItem
                // republishes the target every frame this fallback holds.
                if (closestItem == null)
                {
                    if (singleHanded && (_autoDualWield || (_justDroppedItemLeft == null && _justDroppedItemRight == null)))
                    {
                        prevClosestItem = null;
                        closestItem = tempHeldOtherItem;
                    }
                }

                // Publishes only when the chosen target changes, not every frame.
                if (closestItem != null && prevClosestItem != closestItem)
                {
                    prevClosestItem = closestItem;
                    if (side == CharacterArm.Left)
                    {
                        _whenHandTargetChangeLeft.OnNext(closestItem.HandConnectionLeft);
                        CurrentHandTargetLeft = closestItem;
                    }
                    else
                    {
                        _whenHandTargetChangeRight.OnNext(closestItem.HandConnectionRight);
                        CurrentHandTargetRight = closestItem;
                    }
                }
            }
            else if ((side == CharacterArm.Left && CurrentHandTargetLeft != ItemLeft) || (side == CharacterArm.Right && CurrentHandTargetRight != ItemRight))
            {
                HandleNoAccessibleItems(side);
                prevClosestItem = null;
            }

            // Waits one frame before choosing again.
            yield return null;
        }
    }

    /// <summary>
    /// Points the hand back at what it already holds; an empty hand keeps its current target.
    /// </summary>
    void HandleNoAccessibleItems(CharacterArm side)
    {
        if(side == CharacterArm.Left)
        {
            if(ItemLeft != null)
            {
                _whenHandTargetChangeLeft.OnNext(ItemLeft.HandConnectionLeft);
                CurrentHandTargetLeft = ItemLeft;
            }
        }
        else
        {
            if (ItemRight != null)
            {
                _whenHandTargetChangeRight.OnNext(ItemRight.HandConnectionRight);
                CurrentHandTargetRight = ItemRight;
            }
        }
    }

    void GrabInputPressed(CharacterArm side)
    {
        if (side == CharacterArm.Left)
        {
            if (HandOpenLeft == false)
            {
                HandOpenLeft = true;
                // A hand holding a non-Hand item drops it and remembers it; the left then reaches
                // only if the right holds a non-Hand item it could join.
                if (ItemLeft != null && ItemLeft.HeldType != HeldType.Hand)
                {
                    _justDroppedItemLeft = ItemLeft;
                    
                    DetachItem(CharacterArm.Left, true);

                    if (_autoDualWield)
                    {
                        if (ItemRight != null && ItemRight.HeldType != HeldType.Hand)
                        {
                            ReachForItem(CharacterArm.Left);
                        }
                    }
                }
                else
                {
                    ReachForItem(CharacterArm.Left);
                }

                HandleWhenHandOpen(CharacterArm.Left);
            }
        }
        else
        {
            if (HandOpenRight == false)
            {
                HandOpenRight = true;
                // A non-Hand item is dropped without reaching; every other case reaches, since all
                // three remaining branches start the same routine.
                if (ItemRight != null && ItemRight.HeldType != HeldType.Hand)
                {
                    _justDroppedItemRight = ItemRight;

                    DetachItem(CharacterArm.Right, true);
                }
                else if (_autoDualWield == false)
                {
                    ReachForItem(CharacterArm.Right);
                }
                else if (ItemLeft != null && ItemLeft.HeldType != HeldType.Hand)
                {
                    ReachForItem(CharacterArm.Right);
                }
                else
                {
                    ReachForItem(CharacterArm.Right);
                }

                // The right press also sets the left open flag, without starting a left reach
                // routine or publishing the left open state. The left drops its item only when it
                // is the one just dropped from the right, i.e. a shared item, which after the
                // right's drop now sits in the left pickup.
                if (_autoDualWield)
                {
                    HandOpenLeft = true;
                    if (ItemLeft != null && ItemLeft.HeldType != HeldType.Hand)
                    {
                        if (ItemLeft == _justDroppedItemRight)
                        {
                            _justDroppedItemLeft = ItemLeft;

                            DetachItem(CharacterArm.Left, true);
                        }
                    }
                }

                HandleWhenHandOpen(CharacterArm.Right);
            }
        }
    }

    void GrabInputReleased(CharacterArm side)
    {
        if(side == CharacterArm.Left)
        {
            if (HandOpenLeft == true)
            {
                if (CurrentHandTargetLeft != ItemLeft && CurrentHandTargetLeft != null && CurrentHandTargetLeft.CheckIfPickupAllowed(Character))
                {
                    // When the target is the item in the right hand, PickupItem takes its
                    // dual-grip path and the right becomes the held arm.
                    PickupItem(CharacterArm.Left, CurrentHandTargetLeft);
                }

                if (CurrentHandTargetLeft == ItemRight && CurrentHandTargetLeft != null && CurrentHandTargetLeft.CheckIfPickupAllowed(Character))
                {
                    //We've grabbed both, release the non-targeted one.
                    DetachItem(CharacterArm.Right, true);
                }

                _justDroppedItemLeft = null;
                
                HandOpenLeft = false;
                _whenHandOpenLeft.OnNext(HandOpenLeft);
            }
        }
        else
        {
            if (HandOpenRight == true)
            {
                if (CurrentHandTargetRight != ItemRight && CurrentHandTargetRight != null && CurrentHandTargetRight.CheckIfPickupAllowed(Character))
                {
                    PickupItem(CharacterArm.Right, CurrentHandTargetRight);
                }

                // Closing the right also closes the left when the left holds a HeldType.Hand item.
                // An allowed non-Hand right target is picked up into the left too, which now finds
                // it in the right hand and grips it with both.
                if (_autoDualWield)
                {
                    if (ItemLeft != null && ItemLeft.HeldType == HeldType.Hand)
                    {
                        if (CurrentHandTargetRight != ItemLeft && CurrentHandTargetRight != null && CurrentHandTargetRight.HeldType != HeldType.Hand && CurrentHandTargetRight.CheckIfPickupAllowed(Character))
                        {
                            PickupItem(CharacterArm.Left, CurrentHandTargetRight);
                        }

                        _justDroppedItemLeft = null;

                        HandOpenLeft = false;
                        _whenHandOpenLeft.OnNext(HandOpenLeft);
                    }
                }

                _justDroppedItemRight = null;

                HandOpenRight = false;
                _whenHandOpenRight.OnNext(HandOpenRight);
            }
        }

        // Runs on every release call, so only this side's reach routine is stopped; a left hand
        // closed by the right release keeps its routine until the open check ends the loop.
        StopReach(side);
    }
}
