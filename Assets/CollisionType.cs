/// <summary>
/// Three values, 0 to 2; Normal is the default.
/// </summary>
public enum CollisionType
{
    Normal,
    Edge,
    Point
}
