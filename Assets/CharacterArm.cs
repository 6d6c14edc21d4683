/// <summary>
/// Four values, 0 to 3; default(CharacterArm) is Left, not the member named Null.
/// </summary>
public enum CharacterArm
{
    Left,
    Right,
    Both,
    Null
}
