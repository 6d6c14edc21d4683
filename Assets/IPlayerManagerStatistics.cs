/*
 * Collects players and answers questions about them: which have lives or characters, the player
 * count, the lowest life count and the overall life total percentage, with Reset to start over.
 */
using System.Collections;
using System.Collections.Generic;

public interface IPlayerManagerStatistics
{
    IEnumerable<IPlayerController> AllPlayers { get; }

    void Add(IPlayerController pc);

    float LifeTotalOverallPercentage();

    IEnumerable<IPlayerController> PlayersWithLives();

    IEnumerable<IPlayerController> PlayersWithCharacters();

    int PlayerCount();

    int LowestLifeCount();

    void Reset();
}
