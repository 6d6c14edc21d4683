/// <summary>
/// Sportsball match phases: setup, team selection and match started.
/// </summary>
internal enum SportsballModes
{
    Setup,
    TeamSelection,
    MatchStarted
}
