/*
 * Routes player input to the pause menu, the system menu and the expo-mode controls menu, and
 * keeps the open flags on Locator.GameState in step with what is shown. Back and Start presses
 * arrive through the constructor's subscriptions: Back toggles the system menu, and Start toggles
 * the pause menu or, in expo mode, closes the controls menu. Opening either menu enables GUI
 * navigation events, temporarily disables the join, bot count and game mode views, and freezes
 * time; closing reverses those steps. Each toggle does nothing while the other menu's flag is set,
 * so the two menus don't open together.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

public class MenuManager : IMenuManager
{
  /// <summary>
  /// Holds the input-event subscriptions made in the constructor; the pause menu subscriptions are
  /// not added here.
  /// </summary>
  readonly List<IDisposable> _subs = new List<IDisposable>();
  readonly ISystemMenuView _systemMenu;
  readonly PauseMenuView _pauseMenu;
  readonly IExpoModeControlsMenuController _expoModeControlsMenu;
  /// <summary>
  /// Position handed to the controls menu when it opens; it stays at Vector3.zero until
  /// SetMenuLocation is called.
  /// </summary>
  Vector3 _menuLocation;
  /// <summary>
  /// When false, neither menu can be opened, but a menu that is already open can still be closed.
  /// </summary>
  bool _menusAllowed = true;
  /// <summary>
  /// Open flag for the controls menu, kept locally rather than on Locator.GameState like the other
  /// two menus.
  /// </summary>
  bool _expoModeControlsMenuOpen;
  readonly ISubject<Unit> _whenExpoModeControlsMenuComplete = new Subject<Unit>();

  public MenuManager(IPlayerManagerEvents inputEvents, PauseMenuView pauseMenu, IExpoModeControlsMenuController expoModeControlsMenu)
  {
    // Read from the canvas singleton, so SwordyCanvas.Instance must exist before this constructor
    // runs.
    _systemMenu = SwordyCanvas.Instance.SystemMenuView;

    _pauseMenu = pauseMenu;
    _pauseMenu.WhenResumePressed.Subscribe(HandlePauseMenuResume);
    _pauseMenu.WhenRestartPressed.Subscribe(HandlePauseMenuRestart);
    _pauseMenu.WhenMapPressed.Subscribe(HandlePauseMenuMap);
    _pauseMenu.WhenExitPlayerPressed.Subscribe(HandlePauseMenuExitPlayer);
    _pauseMenu.WhenExitGamePressed.Subscribe(HandlePauseMenuExitGame);

    _expoModeControlsMenu = expoModeControlsMenu;

    _subs.Add(inputEvents.WhenBackPressed.Subscribe(HandleBackPressed));
    _subs.Add(inputEvents.WhenStartPressed.Subscribe(HandleStartPressed));
  }

  public IObservable<Unit> WhenExpoModeControlsMenuComplete { get { return _whenExpoModeControlsMenuComplete; } }

  public void SetMenusAllowed(bool value)
  {
    _menusAllowed = value;
  }

  public void SetMenuLocation(Vector3 value)
  {
    _menuLocation = value;
  }

  /// <summary>
  /// Each call flips the controls menu, and only the closing call emits
  /// WhenExpoModeControlsMenuComplete.
  /// </summary>
  public void ToggleExpoModeControlsMenu()
  {
    Debug.LogError("ToggleExpoModeControlsMenu");
    if (!_expoModeControlsMenuOpen)
    {
      _expoModeControlsMenu.OpenMenu(_menuLocation);
      _expoModeControlsMenuOpen = true;
    }
    else
    {
      _expoModeControlsMenu.CloseMenu();
      _expoModeControlsMenuOpen = false;
      _whenExpoModeControlsMenuComplete.OnNext(Unit.Default);
    }
  }

  public void Reset()
  {
    _expoModeControlsMenu.Reset();
  }

  public void HandleSubmitInput(float value)
  {
    // The pause flag is checked first, so if both flags were set, only the pause menu would
    // receive the submit.
    if (Locator.GameState.MenuOpenPause)
      _pauseMenu.HandleSubmitInput(value);
    else if (Locator.GameState.MenuOpenSystem)
      SwordyCanvas.Instance.SystemMenuView.HandleSubmitInput(value);
  }

  public void HandleContextChangeInput(CharacterArm side, float value)
  {
    if (Locator.GameState.MenuOpenSystem)
      SwordyCanvas.Instance.SystemMenuView.HandleContextChangeInput(side, value);
  }

  public void ToggleSystemMenuInput()
  {
    // Does nothing in expo mode, so Back never opens or closes the system menu there.
    if (!Locator.GlobalSettings.ExpoMode)
      ToggleSystemMenu();
  }

  public void HandleNavigateInput(Vector2 value)
  {
    if (Locator.GameState.MenuOpenSystem)
      SwordyCanvas.Instance.SystemMenuView.HandleNavigateInput(value);
  }

  void HandleBackPressed(IPlayerController player)
  {
    ToggleSystemMenuInput();
  }

  void ToggleSystemMenu()
  {
    // While the pause menu is open, the system menu can't be toggled in either direction.
    if (Locator.GameState.MenuOpenPause)
      return;

    if (!Locator.GameState.MenuOpenSystem)
    {
      if (_menusAllowed)
      {
        Locator.GameState.CurrentGuiEventSystem.sendNavigationEvents = true;
        SwordyCanvas.Instance.JoinView.TempEnabled(false);
        SwordyCanvas.Instance.BotCountView.TempEnabled(false);
        SwordyCanvas.Instance.GameModeView.TempEnabled(false);

        _systemMenu.Show();
        SetPauseGame(true);

        Locator.GameState.MenuOpenSystem = true;
      }
    }
    else
    {
      Locator.GameState.CurrentGuiEventSystem.sendNavigationEvents = false;
      // Clears the selection so no UI element stays selected once navigation events are switched
      // off.
      Locator.GameState.CurrentGuiEventSystem.SetSelectedGameObject(null);

      SwordyCanvas.Instance.JoinView.TempEnabled(true);
      SwordyCanvas.Instance.BotCountView.TempEnabled(true);
      SwordyCanvas.Instance.GameModeView.TempEnabled(true);

      _systemMenu.Hide();
      SetPauseGame(false);

      Locator.GameState.MenuOpenSystem = false;
    }
  }


  void HandleStartPressed(IPlayerController player)
  {
    // Start is ignored while the system menu is open.
    if (Locator.GameState.MenuOpenSystem)
      return;

    // The condition below requires the controls menu to be open already, so Start can only close
    // it here, which also emits completion. A press at 0.6 s after the level loads is ignored.
    if (Locator.GlobalSettings.ExpoMode)
    {
      //if expo mode, use the start button to return to the tutorial menu
      if (_menusAllowed && _expoModeControlsMenuOpen && Time.timeSinceLevelLoad > 1f)
        ToggleExpoModeControlsMenu();
    }
    else
    {
      if (!Locator.GameState.MenuOpenPause)
      {
        if (_menusAllowed)
        {
          Locator.GameState.CurrentGuiEventSystem.sendNavigationEvents = true;
          SwordyCanvas.Instance.JoinView.TempEnabled(false);
          SwordyCanvas.Instance.BotCountView.TempEnabled(false);
          SwordyCanvas.Instance.GameModeView.TempEnabled(false);

          // The pressing player becomes the pause menu's owner and is passed back with each of its
          // button events.
          _pauseMenu.OpenMenu(player);
          SetPauseGame(true);
          Locator.GameState.MenuOpenPause = true;
        }
      }
      else
      {
        Locator.GameState.CurrentGuiEventSystem.sendNavigationEvents = false;
        Locator.GameState.CurrentGuiEventSystem.SetSelectedGameObject(null);

        SwordyCanvas.Instance.JoinView.TempEnabled(true);
        SwordyCanvas.Instance.BotCountView.TempEnabled(true);
        SwordyCanvas.Instance.GameModeView.TempEnabled(true);

        _pauseMenu.CloseMenu();
        SetPauseGame(false);
        Locator.GameState.MenuOpenPause = false;
      }
    }
  }

  /// <summary>
  /// Freezing goes through the game's time controller; this class keeps no pause state of its own.
  /// </summary>
  static void SetPauseGame(bool value)
  {
    if (value)
      GameManager.Instance.MyTimeController.Freeze();
    else
      GameManager.Instance.MyTimeController.Unfreeze();
  }

  /// <summary>
  /// Resume goes through HandleStartPressed, which closes the pause menu because its flag is still
  /// set.
  /// </summary>
  void HandlePauseMenuResume(IPlayerController value)
  {
    HandleStartPressed(value);
  }

  /// <summary>
  /// The menu is closed and time unfrozen before the reset is requested.
  /// </summary>
  void HandlePauseMenuRestart(IPlayerController value)
  {
    HandleStartPressed(value);
    GameManager.Instance.HandleResetRequest(Unit.Default);
  }

  void HandlePauseMenuMap(IPlayerController value)
  {
    HandleStartPressed(value);
    GameManager.Instance.ResetToLevel(SwordyLevels.OverworldMap, false);
  }

  /// <summary>
  /// Closes the menu first, then asks the owning player to be removed.
  /// </summary>
  void HandlePauseMenuExitPlayer(IPlayerController value)
  {
    HandleStartPressed(value);
    value.RequestRemoval();
  }

  /// <summary>
  /// Quits directly, without closing the menu or unfreezing time.
  /// </summary>
  void HandlePauseMenuExitGame(IPlayerController value)
  {
    Application.Quit();
  }
}
