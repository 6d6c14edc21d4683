/*
 * Binds one input device, one soul and a statistics controller into a player, routes device input
 * to menus or the current level, and relays character and soul events as player-level observables.
 * The constructor's subscriptions live in Subs and UpdateSub until DoDestroy. Each character given
 * through SetCharacter gets its own subscriptions in CharacterSubs and an input receiver, and
 * CharacterCleanup releases both when the character is replaced, removed or dies. In the life
 * cycle, SetSpawnPoint asks for a new character while none exists, and SpawnStart sends the soul
 * toward the spawn point. The soul's reincarnation request then spawns the character there. On
 * death the soul is placed at the body and another character is requested, unless lives are in use
 * and have run out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Components.Objects.Feather;
using UnityEngine;
using UniRx;

public class PlayerController : IPlayerController, IPlayerEvents
{
    /// <summary>
    /// Holds only the current Character's subscriptions; CharacterCleanup disposes and empties it
    /// before a character is replaced or dropped.
    /// </summary>
    protected readonly List<IDisposable> CharacterSubs = new List<IDisposable>();
    protected readonly IPlayerTutorial Tutorial;
    protected List<IDisposable> Subs = new List<IDisposable>();
    protected IDisposable UpdateSub;
    
    protected readonly IPlayerInputControllerImp _input;
    private readonly IVibrationController _vibration;
    private readonly IFeatherManager _featherManager;
    ITeamOptionModel _myTeam;

    /// <summary>
    /// StartValue and BackValue hold the last value seen on those inputs, for change detection.
    /// HandleInputActionOne also reads BackValue as a held modifier.
    /// </summary>
    protected float StartValue;
    protected float BackValue;
    protected int DeathsWithoutInput;

    private readonly ISubject<IPlayerController> _whenRequestsNewCharacter = new Subject<IPlayerController>();
    private readonly ISubject<IPlayerController> _whenCharacterSpawn = new Subject<IPlayerController>();
    private readonly ISubject<IPlayerController> _whenRequestsRemoval = new Subject<IPlayerController>();
    private readonly ISubject<IPlayerController> _whenCharacterDeath = new Subject<IPlayerController>();
    private readonly ISubject<IPlayerController> _whenPlayerDeath = new Subject<IPlayerController>();
    protected readonly ISubject<IPlayerController> _whenStartPressed = new Subject<IPlayerController>();
    protected readonly ISubject<IPlayerController> _whenBackPressed = new Subject<IPlayerController>();
    private readonly ISubject<IPlayerController> _whenRemoved = new Subject<IPlayerController>();

    public int Id { get; private set; }
    public IPlayerInputController Input { get { return _input; } }
    public IVisualOptionModel VisualOption { get; private set; }
    public IPlayerStatisticsController Statistics { get; private set; }
    public ICharacterController Character { get; protected set; }
    public ISoulController Soul { get; private set; }
    public ISpawnLocation SpawnLocation { get; private set; }

    public bool IsHuman { get; private set; }

    public IObservable<IPlayerController> WhenRequestsNewCharacter { get { return _whenRequestsNewCharacter; } }
    public IObservable<IPlayerController> WhenCharacterSpawn { get { return _whenCharacterSpawn; } }
    public IObservable<IPlayerController> WhenRequestsRemoval { get { return _whenRequestsRemoval; } }
    public IObservable<IPlayerController> WhenCharacterDeath { get { return _whenCharacterDeath; } }
    public IObservable<IPlayerController> WhenPlayerDeath { get { return _whenPlayerDeath; } }
    public IObservable<IPlayerController> WhenStartPressed { get { return _whenStartPressed; } }
    public IObservable<IPlayerController> WhenBackPressed { get { return _whenBackPressed; } }
    public IObservable<IPlayerController> WhenRemoved { get { return _whenRemoved; } }

    public PlayerController(int id, IPlayerInputControllerImp input, ISoulController soul,
        IVisualOptionModel visualOption, int lives, IPlayerTutorial tutorial, IVibrationController vibration, IFeatherManager featherManager, bool isHuman)
    {
        Id = id;

        _input = input;
        // Each device input is routed to its own handler. The two grab streams share
        // HandleInputDrop, with the arm side fixed by the lambda.
        Subs.Add(Input.Device.WhenStartPressed.Subscribe(HandleInputStart));
        Subs.Add(Input.Device.WhenBackPressed.Subscribe(HandleInputBack));
        Subs.Add(Input.Device.WhenActionOne.Subscribe(HandleInputActionOne));
        Subs.Add(Input.Device.WhenActionTwo.Subscribe(HandleInputActionTwo));
        Subs.Add(Input.Device.WhenActionThree.Subscribe(HandleInputActionThree));
        Subs.Add(Input.Device.WhenActionFour.Subscribe(HandleInputActionFour));
        Subs.Add(Input.Device.WhenLowerAxis.Subscribe(HandleInputLowerAxis));
        Subs.Add(Input.Device.WhenLeftGrab.Subscribe(x => HandleInputDrop(CharacterArm.Left, x)));
        Subs.Add(Input.Device.WhenRightGrab.Subscribe(x => HandleInputDrop(CharacterArm.Right, x)));

        Soul = soul;
        // The soul receives device input from the start; DoDestroy unregisters it before removing
        // the soul.
        _input.AddReceiver(Soul.Input);
        Subs.Add(Soul.WhenReincarnationRequest.Subscribe(HandleSoulReincarnationReq));

        // A fresh statistics model is built with the lives count passed in.
        Statistics = new PlayerStatisticsController(new PlayerStatisticsModel(lives));
        Subs.Add(Statistics.WhenKillStreak.Subscribe(HandleKillStreak));
        Subs.Add(Statistics.WhenLifeUpdate.Subscribe(HandleLifeUpdate));

        Tutorial = tutorial;

        VisualOption = visualOption;

        _vibration = vibration;
        _featherManager = featherManager;
        Soul.SetVibration(vibration);

        IsHuman = isHuman;

        // Kept apart from Subs and disposed on its own at the end of DoDestroy.
        UpdateSub = Locator.UnityEvents.WhenUpdate.Subscribe(HandleUpdate);

    }


    /// <summary>
    /// The old character is cleaned up first, so its events and input receiver stop reaching this
    /// player. The new character is dereferenced at once, so it must not be null. Tutorial hooks
    /// are added only when a tutorial exists.
    /// </summary>
    public void SetCharacter(ICharacterController character)
    {
        if (Character != null)
        {
            CharacterCleanup();
        }

        Character = character;

        CharacterSubs.Add(Character.WhenDeath.Subscribe(HandleCharacterDeath));

        CharacterSubs.Add(Character.WhenCoinCollected.Subscribe(HandleCoinCollected));
        CharacterSubs.Add(Character.Statistics.WhenKill.Subscribe(HandleKill));

        if(Tutorial!=null)
        {
            CharacterSubs.Add(Character.WhenUpperRefPointSet.Subscribe(Tutorial.SetWorldTarget));
            CharacterSubs.Add(Character.WhenItemSet.Subscribe(Tutorial.HandleItemSet));
            CharacterSubs.Add(Character.WhenItemReleased.Subscribe(Tutorial.HandleItemReleased));
            CharacterSubs.Add(Character.WhenItemTouched.Subscribe(Tutorial.HandleItemTouched));
            CharacterSubs.Add(Character.WhenItemExited.Subscribe(Tutorial.HandleItemExited));
        }

        Character.SetVibration(_vibration);
        _input.AddReceiver(Character.Input);
    }

    /// <summary>
    /// The spawn location is always stored, but a new character is requested only while none
    /// exists. With a character present, only the location changes.
    /// </summary>
    public void SetSpawnPoint(ISpawnLocation spawnPoint)
    {
        SpawnLocation = spawnPoint;
        //handle spawn normally
        if (Character == null)
        {
            _whenRequestsNewCharacter.OnNext(this);
        }
    }

    /// <summary>
    /// The team is applied to the current visual option. SetVisualOption reapplies it to any later
    /// option so the team carries over.
    /// </summary>
    public void SetTeam(ITeamOptionModel team)
    {
        _myTeam = team;
        VisualOption.SetTeam(_myTeam);
    }

    /// <summary>
    /// Character is used without a null check, so a character must be set. SpawnLocation, Tutorial
    /// and Soul are updated only when present.
    /// </summary>
    public void SetVisualOption(IVisualOptionModel value)
    {
        VisualOption = value;
        if (_myTeam != null)
        {
            VisualOption.SetTeam(_myTeam);
        }
        Character.SetVisualOption(value);

        if (SpawnLocation != null)
        {
            SpawnLocation.SetColor(value);
        }

        if(Tutorial!=null)
        {
            Tutorial.SetColor(value.Color);
        }
        
        if(Soul!=null)
        {
            Soul.SetVisualOption(value);
        }
    }

    /// <summary>
    /// WhenRemoved fires first, while the character and soul still exist for listeners. The soul is
    /// unregistered from input before it is removed, and Subs is emptied so a second call disposes
    /// nothing twice.
    /// </summary>
    public void DoDestroy()
    {
        _whenRemoved.OnNext(this);

        RemoveCharacterImmediately();

        if (Tutorial != null)
        {
            Tutorial.Remove();
        }
        if (Soul != null)
        {
            _input.RemoveReceiver(Soul.Input);
            Soul.Remove();
            Soul = null;
        }

        if(Subs.Any())
        {
            Subs.ForEach(x=>x.Dispose());
            Subs.Clear();
        }

        if(UpdateSub!=null)
        {
            UpdateSub.Dispose();
        }
    }

    #region Spawn, Remove & Death
    public void RequestRemoval()
    {
        _whenRequestsRemoval.OnNext(this);
    }    

    /// <summary>
    /// CharacterCleanup runs before Character.Remove, so the removed character's events no longer
    /// reach this player. This path raises no death event and changes no statistics.
    /// </summary>
    public void RemoveCharacterImmediately()
    {
        if (Tutorial != null)
        {
            Tutorial.Hide();
        }
        
        CharacterCleanup();
        if (Character != null)
        {
            Character.Remove();
        }
        Character = null;

        if (Soul != null)
        {
            Soul.DisableSoul();
        }
    }
    public void HandleLevelReset()
    {
        Statistics.Reset();
    }

    /// <summary>
    /// The soul is disabled even when target is null. SpawnCharacter only acts if a Character has
    /// already been set.
    /// </summary>
    public void SpawnForceInstant(Transform target)
    {
        if (Soul != null)
        {
            Soul.DisableSoul();
        }
        
        if (target != null)
        {
            SpawnCharacter(target.position);
        }
    }

    /// <summary>
    /// Needs both Soul and SpawnLocation. SoulSpawn is called only when the soul is not already in
    /// soul form, but the spawn target is always updated.
    /// </summary>
    public void SpawnStart()
    {
        Soul.SetSpawnTarget(SpawnLocation.SpawnPosition);
        if (!Soul.SoulForm)
        {
            Soul.SoulSpawn();
        }
    }
    #endregion
    
    /// <summary>
    /// A non-null interaction hides the tutorial, and null restores the global tutorial setting.
    /// Tutorial is dereferenced here without a null check.
    /// </summary>
    public void SetWorldInteractionObject(IWorldInteraction value)
    {
        if(value!=null)
        {
            Tutorial.SetActive(false);
        }
        else
        {
            Tutorial.SetActive(Locator.GlobalSettings.Tutorials);
        }
    }

    public void HandleCoinCollected(Unit value)
    {
        Statistics.AddCoin();
    }

    /// <summary>
    /// Releases the character's subscriptions and input receiver but leaves the Character field
    /// set; callers null it themselves when needed.
    /// </summary>
    protected void CharacterCleanup()
    {
        for(int a = 0; a < CharacterSubs.Count; ++a)
        {
            CharacterSubs[a].Dispose();
        }

        CharacterSubs.Clear();

        if (Character != null)
        {
            _input.RemoveReceiver(Character.Input);
        }
    }

    
    /// <summary>
    /// The streak reaches the character only while a character exists and is alive.
    /// </summary>
    protected void HandleKillStreak(int e)
    {
        if (Character != null)
        {
            if (Character.Statistics.Alive)
            {
                Character.HandleKillStreakUpdate(e);
            }
        }
    }

    /// <summary>
    /// A feather kill point is counted only in a Deathmatch using MostKills. Character is nulled
    /// before WhenCharacterDeath fires, so listeners see the player without a character.
    /// </summary>
    protected void HandleCharacterDeath(ICharacterDamageAssociation info)
    {
        //count tags
        if (Locator.GameState.CurrentGameMode == GameModes.Deathmatch)
        {
            if (Locator.GameState.DeathmatchType == DeathmatchType.MostKills)
            {
                _featherManager.HandleKillPoint(info);
            }
        }
        
        Statistics.AddDeath(info.Damage);
        CharacterCleanup();
        Character = null;
        _whenCharacterDeath.OnNext(this);

        if (Tutorial != null)
        {
            Tutorial.Hide();
        }
        
        //respawn or lose
        if (!Locator.GameState.UsingLives || Statistics.Lives > 0)
        {
            //make the soul exist near by the player
            if (info.Character.MyGameObject != null)
            {
                // The soul appears at the dead body's transform before a replacement character is
                // requested.
                Soul.Disincarnate(info.Character.MyGameObject.transform);
                _whenRequestsNewCharacter.OnNext(this);

            }
            else
            {
                _whenPlayerDeath.OnNext(this);
            }
        }
        else
        {
            _whenPlayerDeath.OnNext(this);
        }
    }

    protected void HandleSoulReincarnationReq(ISoulController value)
    {
        // The soul incarnates, then the character is spawned at the spawn point. This needs
        // SpawnLocation set, and it only spawns if a Character already exists.
        Soul.Incarnate();
        SpawnCharacter(SpawnLocation.SpawnPosition);
    }

    protected virtual void SpawnCharacter(Vector3 target)
    {
        if (Character != null)
        {
            // The character spawns first, then statistics record it, and only then does
            // WhenCharacterSpawn fire.
            Character.Spawn(target);
            Statistics.Spawn(Character);
            _whenCharacterSpawn.OnNext(this);
        }
    }

    protected void HandleKill(ICharacterDamageAssociation value)
    {
        Statistics.AddKill(value);
    }

    protected void HandleInputBack(float value)
    {
        // Fires only on a change to a value above 0.9. For example, 0 to 1 fires, 1 to 1 is
        // ignored, 1 to 0 updates silently, and 0 to 0.95 fires again.
        if (BackValue != value) //only on changes
        {
            BackValue = value;
            if (value > 0.9f)
            {
                _whenBackPressed.OnNext(this);
            }
        }
    }

    private void HandleInputStart(float value)
    {
        if(StartValue != value) //only on changes
        {
            StartValue = value;
            if (value > 0.9f)
            {
                _whenStartPressed.OnNext(this);
            }
        }    
    }

    /// <summary>
    /// Set when ActionOne goes above 0.1 while a menu is open. It blocks level input until the
    /// value returns to 0, so a press held while the menu closes does not act in the level.
    /// </summary>
    private bool _inputReleaseWaitActionOne = false;

    private void HandleInputActionOne(float value)
    {
        // While Back is held above 0.9, ActionOne requests removal on every event, and the normal
        // handling below still runs.
        if(BackValue>.9f)
        {
            RequestRemoval();
        }
        if (Locator.GameState.MenuOpenPause || Locator.GameState.MenuOpenSystem)
        {
            if (value > 0.1f)
            {
                _inputReleaseWaitActionOne = true;
            }
            Locator.MenuManager.HandleSubmitInput(value);
        }
        else
        {
            if (GameManager.Instance.MyLevelManager.Current.RequestsPlayerInput && !_inputReleaseWaitActionOne)
            {
                GameManager.Instance.MyLevelManager.Current.HandleActionOne(value);
            }
        }

        // The flag clears only after the level check above. For example, with the flag set,
        // releasing to 0 still skips the level, and the next press reaches it.
        if (value == 0f)
        {
            if (_inputReleaseWaitActionOne)
            {
                _inputReleaseWaitActionOne = false;
            }
        }
    }

    void HandleInputActionTwo(float value)
    {
        // ActionTwo is ignored while a pause or system menu is open; otherwise it goes to the
        // level only if that level requests player input.
        if(Locator.GameState.MenuOpenPause || Locator.GameState.MenuOpenSystem)
        {
            
        }
        else
        {
            if (GameManager.Instance.MyLevelManager.Current.RequestsPlayerInput)
            {
                GameManager.Instance.MyLevelManager.Current.HandleActionTwo(value);
            }
        }
    }

    void HandleInputActionThree(float value)
    {
        if(Locator.GameState.MenuOpenPause || Locator.GameState.MenuOpenSystem)
        {
            
        }
        else
        {
            if (GameManager.Instance.MyLevelManager.Current.RequestsPlayerInput)
            {
                GameManager.Instance.MyLevelManager.Current.HandleActionThree(value);
            }    
        }
    }

     void HandleInputActionFour(float value)
    {
        if (Locator.GameState.MenuOpenPause || Locator.GameState.MenuOpenSystem)
        {
            
        }
        else
        {
            if (GameManager.Instance.MyLevelManager.Current.RequestsPlayerInput)
            {
                GameManager.Instance.MyLevelManager.Current.HandleActionFour(value);
            }
        }
    }

    void HandleInputLowerAxis(Vector2 value)
    {

        if (Locator.GameState.MenuOpenPause || Locator.GameState.MenuOpenSystem)
        {
            // The axis drives menu navigation while either menu is open; otherwise it moves the
            // player in a level that requests input.
            if(Locator.GameState.MenuOpenPause || Locator.GameState.MenuOpenSystem)
            {
                Locator.MenuManager.HandleNavigateInput(value);
            }
        }
        else
        {
            if (GameManager.Instance.MyLevelManager.Current.RequestsPlayerInput)
            {

                GameManager.Instance.MyLevelManager.Current.HandleLowerAxisInput(value);
            }
        }

    }

    void HandleInputDrop(CharacterArm side, float value)
    {
        // Grab inputs act as menu context changes while a menu is open and as drops in the level
        // otherwise, keeping the arm side in both cases.
        if (Locator.GameState.MenuOpenPause || Locator.GameState.MenuOpenSystem)
        {
            Locator.MenuManager.HandleContextChangeInput(side, value);
        }
        else
        {
            if (GameManager.Instance.MyLevelManager.Current.RequestsPlayerInput)
            {
                GameManager.Instance.MyLevelManager.Current.HandleDropInput(side, value);
            }    
        }
    }

    void HandleLifeUpdate(int e)
    {
    }

    /// <summary>
    /// Runs every frame: vibration is always updated, and the tutorial only while a living
    /// character exists.
    /// </summary>
    void HandleUpdate(Unit value)
    {
        if(_vibration!=null)
        {
            _vibration.HandleUpdate();
        }

        if (Tutorial != null)
        {
            if (Character != null)
            {
                if (Character.Statistics.Alive)
                {
                    Tutorial.HandleUpdate();
                }   
            }
        }
    }
}
