using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns all players, and raises WhenNoInput when nobody is pressing anything.
/// </summary>
public interface IPlayerManager : IPlayerManagerEvents 
{
    IVisualOptionManager VisualOptions { get; }

    /// <summary>
    /// The number of current players.
    /// </summary>
    int Count { get; }

    IObservable<UniRx.Unit> WhenReset { get; }

    /// <summary>
    /// Event when no one is pressing buttons receiving input
    /// </summary>
    IObservable<UniRx.Unit> WhenNoInput { get; }

    /// <summary>
    /// isHuman false creates a bot player.
    /// </summary>
    IPlayerController NewPlayer(IInputDeviceController device, bool isHuman = true);

    void AssignPlayersWithCharacters();

    List<IPlayerController> GetPlayerList();

    /// <summary>
    /// Lookup by id or by character.
    /// </summary>
    IPlayerController GetPlayer(int id);

    IPlayerController GetPlayer(ICharacterController character);

    void PollInput();

    void HandleModeEntered();

    void ResetAllPlayers();

    /// <summary>
    /// Controls whether new players may join.
    /// </summary>
    void SetReadyForPlayers(bool value);
}
