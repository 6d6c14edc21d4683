/// <summary>
/// Two values, 0 and 1; LastManStanding is the default.
/// </summary>
public enum DeathmatchType
{
    LastManStanding,
    MostKills
}
