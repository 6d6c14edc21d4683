/*
 * Abstract base for a player manager: it keeps the shared list of player controllers and a set of
 * UniRx subjects that it exposes as read-only observables, while subclasses supply NewPlayer,
 * ResetAllPlayers and Souls. Join support walks the players and builds a character for each one
 * that lacks it. The model type comes from the configured player character type, the character
 * manager creates the character, and its soul spawn is then started. Removal tears a player down
 * across the input manager, the character manager, the visual options and the disposables stored
 * under its id. Bulk helpers pass character removal, life resets and level resets to every player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public abstract class AbstractPlayerManager : IPlayerManagerEvents, ISoulList, IPlayerManager, IRequestSceneReset
{
    protected ICharacterTutorialManager Tutorials;

    #region Events
    /// <summary>
    /// Kept in insertion order; both GetPlayer overloads scan it linearly and return the first
    /// match.
    /// </summary>
    protected readonly List<IPlayerController> Players = new List<IPlayerController>();
    /// <summary>
    /// Keyed by player Id. HandleRequestsRemoval indexes this directly, so every player removed
    /// that way must have an entry here or a KeyNotFoundException is thrown.
    /// </summary>
    protected readonly Dictionary<int, List<IDisposable>> DisposeList = new Dictionary<int, List<IDisposable>>();
    protected readonly List<IDisposable> Subs = new List<IDisposable>();

    /// <summary>
    /// The subjects are typed as ISubject so this class and subclasses can call OnNext, while the
    /// public When* properties hand out only the IObservable side.
    /// </summary>
    protected readonly ISubject<Unit> _whenReset = new Subject<Unit>();
    protected readonly ISubject<Unit> _whenNoInput = new Subject<Unit>();
    protected readonly ISubject<IPlayerController> _whenSpawn = new Subject<IPlayerController>();
    protected readonly ISubject<IPlayerController> _whenLifeChange = new Subject<IPlayerController>();
    protected readonly ISubject<IPlayerKillstreakAssociation> _whenKillStreakChange = new Subject<IPlayerKillstreakAssociation>();
    protected readonly ISubject<IPlayerController> _whenCharacterDeath = new Subject<IPlayerController>();
    protected readonly ISubject<IPlayerController> _whenPlayerDeath = new Subject<IPlayerController>();
    protected readonly ISubject<IPlayerSoulAssociation> _whenPlayerSoulSpawn = new Subject<IPlayerSoulAssociation>();
    protected readonly ISubject<IPlayerController> _whenStartPressed = new Subject<IPlayerController>();
    protected readonly ISubject<IPlayerController> _whenBackPressed = new Subject<IPlayerController>();
    protected readonly ISubject<IPlayerController> _whenNewPlayer = new Subject<IPlayerController>();
    #endregion

    #region Properties
    public virtual IVisualOptionManager VisualOptions { get; protected set; }
    public abstract IEnumerable<ISoulController> Souls { get; }

    public abstract IPlayerController NewPlayer(IInputDeviceController device, bool isHuman = true);

    public abstract void ResetAllPlayers();

    public virtual int Count { get { return Players.Count; } }

    public IObservable<Unit> WhenReset { get { return _whenReset; } }
    public IObservable<Unit> WhenNoInput { get { return _whenNoInput; } }
    public IObservable<IPlayerController> WhenSpawn { get { return _whenSpawn; } }
    public IObservable<IPlayerController> WhenLifeChange { get { return _whenLifeChange; } }
    public IObservable<IPlayerKillstreakAssociation> WhenKillStreakChange { get { return _whenKillStreakChange; } }
    public IObservable<IPlayerController> WhenCharacterDeath { get { return _whenCharacterDeath; } }
    public IObservable<IPlayerController> WhenPlayerDeath { get { return _whenPlayerDeath; } }
    public IObservable<IPlayerSoulAssociation> WhenPlayerSoulSpawn { get { return _whenPlayerSoulSpawn; } }
    public IObservable<IPlayerController> WhenStartPressed { get { return _whenStartPressed; } }
    public IObservable<IPlayerController> WhenBackPressed { get { return _whenBackPressed; } }
    public IObservable<IPlayerController> WhenNewPlayer { get { return _whenNewPlayer; } }

    #endregion
    
    /// <summary>
    /// Holds Time.time, in seconds since the game started, captured by HandleModeEntered.
    /// </summary>
    protected float TimeEnteredMode;

    protected IInputDeviceManager PlayerInputManager;

    protected bool ReadyForPlayers;

    #region Join Support
    /// <summary>
    /// Players whose Character is null get one through HandleNewCharacterRequest, and players that
    /// already have one are skipped. For example, with three players where only the second has no
    /// character, only the second is processed.
    /// </summary>
    public virtual void AssignPlayersWithCharacters()
    {
        for (int a = 0; a < Players.Count; ++a)
        {
            if (Players[a].Character != null)
            {
                //do nothing
            }
            else
            {
                HandleNewCharacterRequest(Players[a]);
            }
        }
    }
    #endregion

    #region Access
    public List<IPlayerController> GetPlayerList()
    {
        // Returns the live list rather than a copy, so adding or removing through it changes the
        // manager's own players.
        return Players;
    }

    public IPlayerController GetPlayer(int id)
    {
        for (int a = 0; a < Players.Count; ++a)
        {
            if (Players[a].Id == id)
            {
                return Players[a];
            }
        }
        return null;
    }

    /// <summary>
    /// Compares with ==, so passing null returns the first player that currently has no character.
    /// </summary>
    public IPlayerController GetPlayer(ICharacterController character)
    {
        for (int a = 0; a < Players.Count; ++a)
        {
            if (Players[a].Character == character)
            {
                return Players[a];
            }
        }
        return null;
    }
    #endregion

    public virtual void PollInput()
    {

    }

    #region Scene Reset
    public virtual void HandleModeEntered()
    {
        TimeEnteredMode = Time.time;
    }

    public void SetReadyForPlayers(bool value)
    {
        ReadyForPlayers = value;
    }
    #endregion

    #region handling

    /// <summary>
    /// Order matters here. player.Character is handed to the character manager before DoDestroy,
    /// because DoDestroy clears Character through RemoveCharacterImmediately. The visual option is
    /// then freed by name so it becomes available to later players. Finally the player's stored
    /// subscriptions are disposed and its entry is dropped.
    /// </summary>
    protected void HandleRequestsRemoval(IPlayerController player)
    {
        Players.Remove(player);
        PlayerInputManager.RemoveDevice(player.Input.Device);
        GameManager.Instance.MyCharacterManager.RemoveExisting(player.Character);
        player.DoDestroy();
        VisualOptions.UnuseOption(player.VisualOption.Name);
        DisposeList[player.Id].ForEach(x=>x.Dispose());
        DisposeList.Remove(player.Id);
    }

    /// <summary>
    /// When the player has no visual option, a random available one is taken and reassign is false.
    /// When it has one, that option is kept and reassign is true. If the configured type matches
    /// none of the three branches, model stays null and is passed to CreateCharacter as is.
    /// </summary>
    protected virtual void HandleNewCharacterRequest(IPlayerController pc)
    {
        //fetch my appearance
        IVisualOptionModel visual = pc.VisualOption;
        bool reassign = true;
        if (visual == null)
        {
            reassign = false;
            visual = VisualOptions.GetRandomAvailableOption();
        }

        //create character
        ICharacterModel model = null;

        if (Locator.Settings.PlayerCharacterType == CharacterType.Human)
        {
            // The Human and Tf2Heavy models also receive pc.IsHuman, but the drone model does not.
            model = new CharacterModelStandardHuman(
                pc.Id,
                CharacterType.Human.ToString(),
                GameConfig.CharacterTag,
                pc.Statistics,
                visual,
                new CharacterStatisticsModel(),
                reassign, pc.IsHuman);
        }
        else if (Locator.Settings.PlayerCharacterType == CharacterType.EnemyAgent)
        {
            model = new CharacterModelDrone(
                pc.Id,
                CharacterType.EnemyAgent.ToString(),
                GameConfig.CharacterTag,
                pc.Statistics,
                visual,
                new CharacterStatisticsModel(),
                reassign);
        }
        else if (Locator.Settings.PlayerCharacterType == CharacterType.Tf2Heavy)
        {
            model = new CharacterModelTf2Heavy(
                pc.Id,
                CharacterType.Tf2Heavy.ToString(),
                GameConfig.CharacterTag,
                pc.Statistics,
                visual,
                new CharacterStatisticsModel(),
                reassign, pc.IsHuman);
        }


        // SetCharacter must come before SpawnStart. SpawnStart also reads the player's
        // SpawnLocation, so a spawn point must already be set.
        pc.SetCharacter(GameManager.Instance.MyCharacterManager.CreateCharacter(model, Locator.Settings.PlayerCharacterType));
        pc.SpawnStart();
    }

    protected void StartPressed(IPlayerController player)
    {
        _whenStartPressed.OnNext(player);
    }
    protected void BackPressed(IPlayerController player)
    {
        _whenBackPressed.OnNext(player);
    }

    /// <summary>
    /// Turns a signal that no player associations remain into a WhenReset emission.
    /// </summary>
    protected void HandleNoPlayerAssociations(Unit value)
    {
        _whenReset.OnNext(value);
    }
    #endregion

    public void RemoveAllCharactersImmediately()
    {
        for(int a = 0; a < Players.Count; ++a)
        {
            Players[a].RemoveCharacterImmediately();
        }
    }
    public void ResetLifeCounts()
    {
        for (int a = 0; a < Players.Count; ++a)
        {
            // Each player's lives are overwritten with the game state's StartingLives, whatever
            // their current count.
            Players[a].Statistics.SetLives(Locator.GameState.StartingLives);
        }
    }
    public void HandleLevelReset()
    {
        for (int a = 0; a < Players.Count; ++a)
        {
            // Delegates to each player, which resets its statistics.
            Players[a].HandleLevelReset();
        }
    }
}
