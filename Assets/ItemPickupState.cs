/// <summary>
/// Pickup states from not set through started, complete or instant, the two SH2DH states, and drop.
/// </summary>
public enum ItemPickupState
{
    NotSet,
    PickupStarted,
    PickupComplete,
    PickupInstant,

    SH2DH_Owned,
    SH2DH_Given,

    Drop
}
