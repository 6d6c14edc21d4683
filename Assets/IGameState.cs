/*
 * Exposes the current level, its progress, the game mode, whether the game has started, lives and
 * deathmatch rules, pause and system menu flags, and the GUI EventSystem in use. Setup takes the
 * debug input, level, player, input device and global settings services it depends on.
 * WhenGameStart, WhenInfiniteLives and WhenSetLives push changes to subscribers.
 */
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Handles the flow of the game in terms of states and 
/// user requests states changes. 
/// </summary>
public interface IGameState
{
    SwordyLevels CurrentLevel{ get; }
	
    float CurrentLevelProgress{ get; }

    GameModes CurrentGameMode { get; }

    DeathmatchType DeathmatchType { get; set; }

    bool GameStarted { get; }

    bool CharacterDamageEnabled { get; }

    bool UsingLives { get; }

    int StartingLives { get; }

    int DeathmatchKillsToWin { get; set; }

    bool MenuOpenPause { get; set; }

    bool MenuOpenSystem { get; set; }

    IObservable<Unit> WhenGameStart { get; }

    IObservable<Unit> WhenInfiniteLives { get; }

    IObservable<int> WhenSetLives { get; }

    EventSystem CurrentGuiEventSystem { get; set; }

	void Setup(IDebugInputEvents debugInputEvents, ILevelManager levelManager, IPlayerManager playerManager,
	           IInputDeviceManager inputDeviceManager, IGlobalGameSettings globalSettings);

    void SetUsingLives(bool value);
}
