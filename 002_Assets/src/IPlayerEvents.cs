using UnityEngine;

public interface IPlayerEvents 
{
    /// <summary>
    /// Player has requested a character to spawn.
    /// </summary>
    UniRx.IObservable<IPlayerController> WhenRequestsNewCharacter { get; }

    /// <summary>
    /// Raised once a requested character has been created.
    /// </summary>
    UniRx.IObservable<IPlayerController> WhenCharacterSpawn { get; }

    UniRx.IObservable<IPlayerController> WhenRequestsRemoval { get; }

    /// <summary>
    /// Character has died and exited the level.
    /// </summary>
    UniRx.IObservable<IPlayerController> WhenCharacterDeath { get; }

    /// <summary>
    /// Raised when the player has no lives left, unlike WhenCharacterDeath, which is raised for
    /// each life.
    /// </summary>
    UniRx.IObservable<IPlayerController> WhenPlayerDeath { get; }

    /// <summary>
    /// Event triggered when this the start button is pressed on a player's controller
    /// Button must be on a player's input device for the event to be called.
    /// </summary>
    UniRx.IObservable<IPlayerController> WhenStartPressed { get; }

    UniRx.IObservable<IPlayerController> WhenBackPressed { get; }

    /// <summary>
    /// Raised after the player has been removed.
    /// </summary>
    UniRx.IObservable<IPlayerController> WhenRemoved { get; }
}
