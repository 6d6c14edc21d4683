using System.Collections.Generic;

/// <summary>
/// Stored stats, where KillsPerLife and Deaths are indexed by life.
/// </summary>
public interface IPlayerStatisticsModel 
{
    int Lives { get; set; }

    /// <summary>
    /// This list of kills per index of life so each lives should have a list of kills corrosponding to it's index.
    /// </summary>
    List<List<ICharacterDamageAssociation>> KillsPerLife { get; }

    /// <summary>
    /// Next time the player spawns their kill streak will depend on this life.
    /// </summary>
    List<IDamageInfo> Deaths { get; }

    int KillTotal { get; set; }

    int CoinTotal { get; set; }
}
