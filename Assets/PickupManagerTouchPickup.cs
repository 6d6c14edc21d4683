using Fabric;
using UnityEngine;

/// <summary>
/// This class manages the cycle of Pickup -> Reach -> Pickup to equip and dearm a character.
/// When holding weapons and interacting with the world, this logic has to determine which hand to pickup an item from, etc
/// </summary>
internal class PickupManagerTouchPickup : PickupManagerBase
{
    public PickupManagerTouchPickup(IFistManager fistManager)
        : base(fistManager)
    {
    }

    /// <summary>
    /// Called when input (left click, for example) is detected.
    /// Might be we should pass the button index... Otherwise we assume UseItem and UseItemSecondary.
    /// </summary>
    public override void GrabInput(CharacterArm side, float value)
    {
        // Toggle, so we can reduce down input events
        if (value > 0.01f) // value > 0.01f
        {
            if (side == CharacterArm.Left)
            {
                HandOpenLeft = true;
            }
            else
            {
                HandOpenRight = true;
            }
            // Any press empties both hands, whichever side was pressed.
            DetachItem(CharacterArm.Left, soundPlay: true);
            DetachItem(CharacterArm.Right, soundPlay: true);
        }
        else
        {
            if (side == CharacterArm.Left)
            {
                HandOpenLeft = false;
            }
            else
            {
                HandOpenRight = false;
            }
        }
    }

    public override void ItemPickupTouched(IUsableItemController value)
    {
        // Auto-pickup on touch happens only with both hands closed, the right hand bare, the item
        // unowned, outside the previous item's grace period and allowed for this character.
        if (!HandOpenLeft && !HandOpenRight && ItemRight != null && ItemRight.HeldType == HeldType.Hand &&
            value.Owners.Count == 0 && PrevItemGracePeriod(value) == false && value.CheckIfPickupAllowed(Character))
        {
            // Both hands take the same item, so it is held two-handed.
            PickupItem(CharacterArm.Right, value, false);
            PickupItem(CharacterArm.Left, value, false);
        }
    }

    public override void ItemPickupExited(IUsableItemController value)
    {
    }

    /// <summary>
    /// Too far always drops from both hands, since both share the one item.
    /// </summary>
    protected override void HandlePickupItemTooFar(CharacterArm side)
    {
        // The dual item pickup does something different here
        DetachItem(CharacterArm.Left, soundPlay: true);
        DetachItem(CharacterArm.Right, soundPlay: true);
    }

    /// <summary>
    /// Left empty on purpose: a too-fast pickup does not undo anything here.
    /// </summary>
    protected override void HandlePickupItemTooFast(CharacterArm side)
    {
    }
}
