/// <summary>
/// Two values, 0 and 1; Held is the default.
/// </summary>
public enum HeldType
{
    Held,
    Hand
}
