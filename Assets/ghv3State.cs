/// <summary>
/// Pickup and drop transitions between single and dual holds.
/// </summary>
internal enum ghv3State {
    PickupSingle,
    DropSingle,
    PickupDualToSingle,
    PickupSingleToDual,
}
