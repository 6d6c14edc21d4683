/// <summary>
/// The level zone of a deathmatch arena.
/// </summary>
public interface IDeathmatchZone : ILevelZone
{
}
