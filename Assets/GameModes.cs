/// <summary>
/// Eight values numbered 0 to 7; None is 0 and the default.
/// </summary>
public enum GameModes
{
    None,
    Deathmatch,
    LastManStanding,
    TeamDeathmatch,
    CaptureTheFlag,
    Sportsball,
    Training,
    Intermission,
}
