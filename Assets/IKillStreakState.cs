/// <summary>
/// One character's kill streak.
/// </summary>
internal interface IKillStreakState
{
}
