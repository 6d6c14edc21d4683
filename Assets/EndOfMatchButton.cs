/// <summary>
/// Five values, 0 to 4; Rematch is the default.
/// </summary>
public enum EndOfMatchButton
{
    Rematch,
    Map,
    Gif1,
    Gif2,
    Gallery
}
