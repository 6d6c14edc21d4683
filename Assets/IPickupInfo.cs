/// <summary>
/// Spring strength, damper, distance range and break force used while an item is held.
/// </summary>
public interface IPickupInfo
{
    float HeldSpringStrength { get; }

    float HeldSpringDamper { get; }

    float HeldSpringMinDistance { get; }

    float HeldSpringMaxDistance { get; }

    float HeldSpringBreakForce { get; }
}
