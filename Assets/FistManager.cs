/*
 * Keeps two fist items from a factory in the character's hands when they hold nothing else. Setup
 * must run first: it stores the pickups and the hand-target callback, creates both fists, makes
 * them ignore each other and the character, and equips them. Picked-up items are made to ignore
 * the fists, and a dropped item gets that collision back after half a second. On death the fists
 * are unequipped and destroyed.
 */
using System;
using System.Collections;
using UnityEngine;

internal class FistManager : IFistManager
{
    private readonly Func<IUsableItemController> _fistFac;
    private Action<CharacterArm, IUsableItemController> _setHandTarget;
    private IUsableItemController _fistLeft;
    private IUsableItemController _fistRight;

    private IItemPickup _itemPickupLeft;
    private IItemPickup _itemPickupRight;

    private ColliderManager _characterCollider;

    private Task _enableItemCollisionDelayTask;

    public FistManager(Func<IUsableItemController> fistFac)
    {
        _fistFac = fistFac;
    }

    public void Setup(ColliderManager characterCollider, IItemPickup leftItemPickup, IItemPickup rightItemPickup, Action<CharacterArm, IUsableItemController> setHandTarget)
    {
        _characterCollider = characterCollider;
        _itemPickupLeft = leftItemPickup;
        _itemPickupRight = rightItemPickup;
        _setHandTarget = setHandTarget;

        // The factory is called once per hand, so each side has its own fist.
        _fistLeft = _fistFac();
        _fistRight = _fistFac();


        _fistLeft.SetIgnoreCollision(_fistRight.MyCollider, true);
        _fistLeft.SetIgnoreCollision(_characterCollider, true);

        _fistRight.SetIgnoreCollision(_fistLeft.MyCollider, true);
        _fistRight.SetIgnoreCollision(_characterCollider, true);

        SetEnabled(true, CharacterArm.Both);
    }

    public void SetEnabled(bool value, CharacterArm side)
    {
        if (value)
        {
            // Equipping reparents the fist under the shared weapon container, reapplies the ignore
            // pairs, puts the fist into that hand's pickup at once and points that hand's target
            // at it.
            if (side == CharacterArm.Left || side == CharacterArm.Both)
            {
                _fistLeft.MyTransform.parent = Locator.WeaponContainer;
                _fistLeft.SetEnabled(true);
                _fistLeft.SetIgnoreCollision(_fistRight.MyCollider, true);
                _fistLeft.SetIgnoreCollision(_characterCollider, true);
                _itemPickupLeft.InstantPickup(_fistLeft);

                _setHandTarget(CharacterArm.Left, _fistLeft);
            }

            if (side == CharacterArm.Right || side == CharacterArm.Both)
            {
                _fistRight.MyTransform.parent = Locator.WeaponContainer;
                _fistRight.SetEnabled(true);
                _fistRight.SetIgnoreCollision(_fistLeft.MyCollider, true);
                _fistRight.SetIgnoreCollision(_characterCollider, true);
                _itemPickupRight.InstantPickup(_fistRight);

                _setHandTarget(CharacterArm.Right, _fistRight);
            }
        }
        else
        {
            // For Both, a side is unequipped only if its pickup is set; the fist is then parked
            // under the character collider's transform.
            if (side == CharacterArm.Left || (side == CharacterArm.Both && _itemPickupLeft != null))
            {
                _itemPickupLeft.DetachItem(false);
                _fistLeft.SetEnabled(false);
                _fistLeft.MyTransform.parent = _characterCollider.transform;
            }

            if (side == CharacterArm.Right || (side == CharacterArm.Both && _itemPickupRight != null))
            {
                _itemPickupRight.DetachItem(false);
                _fistRight.SetEnabled(false);
                _fistRight.MyTransform.parent = _characterCollider.transform;
            }
        }
    }

    public void HandleItemPickedUp(IUsableItemController item)
    {
        // A held item ignores both fists so they do not collide with it.
        item.SetIgnoreCollision(_fistLeft.MyCollider, true);
        item.SetIgnoreCollision(_fistRight.MyCollider, true);
    }

    public void HandleItemDropped(IUsableItemController item)
    {
        // Only one delay runs at a time: a newer drop stops the pending one, so an item dropped
        // less than 0.5 s earlier keeps ignoring the fists.
        if (_enableItemCollisionDelayTask != null)
        {
            _enableItemCollisionDelayTask.Stop();
            _enableItemCollisionDelayTask = null;
        }

        _enableItemCollisionDelayTask = new Task(EnableItemCollisionDelayRoutine(item), true);
    }

    private IEnumerator EnableItemCollisionDelayRoutine(IUsableItemController item)
    {
        // Waits half a second before the dropped item collides with the fists again.
        yield return new WaitForSeconds(0.5f);

        if (item != null)
        {
            if (_fistLeft != null)
            {
                item.SetIgnoreCollision(_fistLeft.MyCollider, false);
            }

            if (_fistLeft != null)
            {
                item.SetIgnoreCollision(_fistRight.MyCollider, false);
            }
        }
    }

    public void HandleDeath()
    {
        // Unequips before destroying, so the pickups let go of the fists first.
        SetEnabled(false, CharacterArm.Both);

        if (_fistLeft != null)
        {
            _fistLeft.MyDestroy();
        }

        if (_fistRight != null)
        {
            _fistRight.MyDestroy();
        }
    }

    public void SetCharacterColor(Color value)
    {
        _fistLeft.SetCharacterColor(value);
        _fistRight.SetCharacterColor(value);
    }
}
