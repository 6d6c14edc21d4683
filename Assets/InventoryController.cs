/*
 * Stores up to four items in slots toggled by analog inputs. Setup supplies the item manager and
 * the parent transform that holds stored items. A press on a full slot hands its item back; a
 * press on an empty slot stores the right-hand item.
 */
using UnityEngine;

public class InventoryController
{
    private const float Deadzone = 0.1f;

    private readonly IEquipmentManager _equipment;
    private CharacterItemManager _items;
    private Transform _parent;

    private readonly bool[] _slotToggle = new bool[4]; 
    private readonly IUsableItemController[] _slots = new IUsableItemController[4];

    public InventoryController(IEquipmentManager equipment)
    {
        _equipment = equipment;
    }

    /// <summary>
    /// Slot must be 0 to 3. Each press acts once: the input must drop to 0.1 or less before the
    /// same slot can trigger again, so holding 0.8 triggers one swap.
    /// </summary>
    public void HandleInventoryToggle(int slot, float inputValue)
    {
        if (inputValue > Deadzone)
        {
            if (!_slotToggle[slot])
            {
                _slotToggle[slot] = true;

                if (_slots[slot] != null)    // If a slot has an item, give that item to the character
                {
                    IUsableItemController item = _slots[slot];
                    _slots[slot] = null;
                    item.MyTransform.parent = null;
                    item.MyGameObject.SetActive(true);
					// The item is reactivated and offered as a touched pickup, not equipped
					// directly.
					_items.ItemPickupTouched(item);
                }
                else if(_items != null && _items.ItemRight != null)  // Else, put his right hand item into that slot
                {
                    // The right-hand item is detached, parked under _parent with zero velocity and
                    // deactivated until it is taken back.
                    IUsableItemController item = _items.ItemRight;
                    _slots[slot] = _items.ItemRight;
					_items.DetachItem(CharacterArm.Right);
                    item.MyTransform.parent = _parent;
                    item.MyRigidbody.velocity = Vector3.zero;
                    item.MyGameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (_slotToggle[slot])
            {
                _slotToggle[slot] = false;
            }
        }
    }

    public void Setup(CharacterItemManager items, Transform parent)
    {
        _items = items;
        _parent = parent;
    }
}
