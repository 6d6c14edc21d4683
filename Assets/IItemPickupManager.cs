using UnityEngine;
using UniRx;

/// <summary>
/// Coordinates both hands, tracking the held item, the pickup state and the grab mode for each
/// side.
/// </summary>
public interface IItemPickupManager 
{
    IUsableItemController ItemLeft { get; }

    IUsableItemController ItemRight { get; }

    ItemPickupState ItemPickupStateLeft { get; }

    ItemPickupState ItemPickupStateRight { get; }

    /// <summary>
    /// Hold grab and press grab are separate modes, and each is tracked per hand.
    /// </summary>
    bool HoldGrabActiveLeft { get; }

    bool HoldGrabActiveRight { get; }

    bool PressGrabActiveLeft { get; }

    bool PressGrabActiveRight { get; }

    IObservable<IUsableItemController> WhenWeaponReleased { get; }

    IObservable<IUsableItemController> WhenItemSet { get; }

    IObservable<bool> WhenHandOpenLeft { get; }

    IObservable<bool> WhenHandOpenRight { get; }

    IObservable<Transform> WhenHandTargetChangeLeft { get; }

    IObservable<Transform> WhenHandTargetChangeRight { get; }

    /// <summary>
    /// value is the grab trigger strength for the given arm.
    /// </summary>
    void GrabInput(CharacterArm side, float value);

    void Setup(ICharacterController character, ICharacterViewController view);

    void HandleDeath();

    /// <summary>
    /// enableFist turns the bare hand into a fist once the item is gone. soundPlay is the pickup
    /// schemes' wish for a release sound; the hands play none.
    /// </summary>
    void DetachItem(CharacterArm side, bool enableFist = true, bool soundPlay = true);

    /// <summary>
    /// Check to see if that item match the last dropped by this pickup after it has been recently dropped.
    /// </summary>
    bool PrevItemGracePeriod(IUsableItemController checkItem);

    /// <summary>
    /// Touched and Exited follow trigger contact with items, giving the candidates for pickup.
    /// </summary>
    void ItemPickupTouched(IUsableItemController value);

    void ItemPickupExited(IUsableItemController value);

    void PickupItem(CharacterArm side, IUsableItemController value, bool forcePickup = false, bool soundPlay = true);

    /// <summary>
    /// Defaults to Both, which gives the item to both hands at once.
    /// </summary>
    void GiveItem(IUsableItemController value, CharacterArm side = CharacterArm.Both);

    void DestroyImmediately();

    void ActionThreeInput(float value);

    void SetCharacterColor(Color value);
}
