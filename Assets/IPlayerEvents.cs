using UnityEngine;

public interface IPlayerEvents 
{
    /// <summary>
    /// Player has requested a character to spawn.
    /// </summary>
    IObservable<IPlayerController> WhenRequestsNewCharacter { get; }

    /// <summary>
    /// Raised once a requested character has been created.
    /// </summary>
    IObservable<IPlayerController> WhenCharacterSpawn { get; }

    IObservable<IPlayerController> WhenRequestsRemoval { get; }

    /// <summary>
    /// Character has died and exited the level.
    /// </summary>
    IObservable<IPlayerController> WhenCharacterDeath { get; }

    /// <summary>
    /// Raised when the player has no lives left, unlike WhenCharacterDeath, which is raised for
    /// each life.
    /// </summary>
    IObservable<IPlayerController> WhenPlayerDeath { get; }

    /// <summary>
    /// Event triggered when this the start button is pressed on a player's controller
    /// Button must be on a player's input device for the event to be called.
    /// </summary>
    IObservable<IPlayerController> WhenStartPressed { get; }

    IObservable<IPlayerController> WhenBackPressed { get; }

    /// <summary>
    /// Raised after the player has been removed.
    /// </summary>
    IObservable<IPlayerController> WhenRemoved { get; }
}
