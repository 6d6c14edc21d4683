/// <summary>
/// Side of the sportsball field: left or right.
/// </summary>
internal enum SportsballSide
{
    Left,
    Right
}
