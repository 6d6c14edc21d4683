using UnityEngine;

/// <summary>
/// Events combined from every player.
/// </summary>
public interface IPlayerManagerEvents 
{
    /// <summary>
    /// The player is requesting the manager to spawn a character.
    /// </summary>
    IObservable<IPlayerController> WhenSpawn { get; }

    /// <summary>
    /// A player has changed their final life count.
    /// </summary>
    IObservable<IPlayerController> WhenLifeChange { get; }

    /// <summary>
    /// A player's killstreak was complete.
    /// </summary>
    IObservable<IPlayerKillstreakAssociation> WhenKillStreakChange { get; }

    /// <summary>
    /// A player's character has died.
    /// </summary>
    IObservable<IPlayerController> WhenCharacterDeath { get; }

    /// <summary>
    /// A player has used all of their lives or has no remaining lives.
    /// </summary>
    IObservable<IPlayerController> WhenPlayerDeath { get; }

    /// <summary>
    /// When a player has spawned a soul.
    /// </summary>
    IObservable<IPlayerSoulAssociation> WhenPlayerSoulSpawn { get; }

    /// <summary>
    /// The player has pressed the start button resulting from some input communication.
    /// </summary>
    IObservable<IPlayerController> WhenStartPressed { get; }

    /// <summary>
    /// Back button from a player's device.
    /// </summary>
    IObservable<IPlayerController> WhenBackPressed { get; }

    /// <summary>
    /// Raised once for each player that is created.
    /// </summary>
    IObservable<IPlayerController> WhenNewPlayer { get; }
}
