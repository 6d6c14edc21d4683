/// <summary>
/// Supplies equipment controllers, either a random one or one for a body location.
/// </summary>
public interface IArmourFactory
{
    IEquipmentController RandomArmour();
    IEquipmentController GetArmour(CharacterBodyLocation location);
}
