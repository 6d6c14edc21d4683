/// <summary>
/// Materials an item can be made of; IUsableItemModel reports one.
/// </summary>
public enum MaterialType {
    Wood,
    Stone,
    Metal,
    HumanFlesh,
    Laser
}
