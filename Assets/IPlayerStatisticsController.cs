/*
 * Tracks one player's lives, kill and coin totals, and a list of kills for each life. It records
 * spawns, kills, deaths and coins, sets lives directly and can reset. It also raises the
 * statistics events it inherits.
 */
using System.Collections.Generic;

public interface IPlayerStatisticsController : IPlayerStatisticsEvents
{
	int Lives{ get; }

    int KillTotal { get; }

    int CoinTotal { get; }

    /// <summary>
    /// Every life has a list of kills. 
    /// </summary>
    List<List<ICharacterDamageAssociation>> KillsPerLife { get; }

	void AddKill(ICharacterDamageAssociation info);

    void Spawn(ICharacterController character);

    void AddDeath(IDamageInfo info);

    void SetLives(int value);

    void AddCoin();

    void Reset();
}
