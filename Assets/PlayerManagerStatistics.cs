/*
 * Keeps its own list of players, separate from the manager's Players, and derives life figures
 * from it: the share of lives lost, and the life count a player joining mid-game should get.
 */
using System.Collections.Generic;
using System.Linq;

internal class PlayerManagerStatistics : IPlayerManagerStatistics
{
    private readonly List<IPlayerController> _players =
        new List<IPlayerController>();

    public IEnumerable<IPlayerController> AllPlayers
    {
        get { return _players; }
    }

    public void Add(IPlayerController pc)
    {
        _players.Add(pc);
    }

    /// <summary>
    /// Fraction of the starting-life pool that is gone, from 0 to 1: with 3 starting lives and 2
    /// players the pool is 6, so 4 lives left gives 1 - 4/6 ≈ 0.33. Lives above the pool are capped
    /// to it, and 0 lives left, which includes having no players, returns 1.
    /// </summary>
    public float LifeTotalOverallPercentage()
    {
        var maximumLives = Locator.GameState.StartingLives * _players.Count;
        var livesLeft = 0;
        _players.ForEach(
            x =>
            {
                livesLeft += x.Statistics.Lives;
            });

        if (livesLeft > maximumLives)
        {
            livesLeft = maximumLives;
        }

        if (livesLeft == 0)
        {
            return 1;
        }

        if (maximumLives == 0)
        {
            return 0;
        }

        return 1 - (float)livesLeft / maximumLives;
    }

    public IEnumerable<IPlayerController> PlayersWithLives()
    {
        return _players.Where(x => x.Statistics.Lives >= 0 && x.Character != null);
    }

    public IEnumerable<IPlayerController> PlayersWithCharacters()
    {
        return _players.Where(x => x.Character != null);
    }

    public int PlayerCount()
    {
        return _players.Count;
    }

    /// <summary>
    /// With no players, or a lowest count equal to StartingLives, this returns StartingLives;
    /// otherwise the lowest count plus one, so with StartingLives 3 and counts 1 and 3 it returns
    /// 2.
    /// </summary>
    public int LowestLifeCount()
    {
        if (!_players.Any())
        {
            return Locator.GameState.StartingLives;
        }

        var lowestLives = _players.OrderBy(x => x.Statistics.Lives).First().Statistics.Lives;

        if (lowestLives == Locator.GameState.StartingLives)
        {
            return Locator.GameState.StartingLives;
        }

        return _players
            .OrderBy(x => x.Statistics.Lives)
            .First().Statistics.Lives + 1;

    }

    public void Reset()
    {
        _players.Clear();
    }
}
