/// <summary>
/// Deathmatch zone with no additions that inherits the arena start and spawn handling.
/// </summary>
public class SportsballZone : DeathmatchZone
{
}
