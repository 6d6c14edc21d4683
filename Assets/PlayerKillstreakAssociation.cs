/// <summary>
/// Immutable pairing of a player with a kill-streak count, both set once in the constructor.
/// </summary>
public class PlayerKillstreakAssociation : IPlayerKillstreakAssociation
{
    public PlayerKillstreakAssociation(IPlayerController player, int killstreak)
    {
        Player = player;
        Killstreak = killstreak;

    }
        
    public IPlayerController Player { get; private set; }
    public int Killstreak { get; private set; }
}
