/*
 * Creates characters through a factory, keeps the list of human player characters, and republishes
 * each character's spawn, wallet, damage and death events on its own subjects. The five
 * subscriptions made for each character are stored per character and disposed when that character
 * dies. Damage given and kills are credited to the players whose ids appear in the damage origin.
 * Debug events can kill every living player or push the first player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class CharacterManager : ICharacterManager, ICharacterManagerEvents
{
    public int PlayerCharacterCount
    {
        get { return PlayerCharacters.Count; }
    }

    /// <summary>
    /// All human characters in the game
    /// </summary>
    public List<ICharacterController> PlayerCharacters { get; private set; }

    public IObservable<ICharacterController> WhenCharacterSpawned
    {
        get { return _whenCharacterSpawned; }
    }

    public IObservable<ICharacterDamageAssociation> WhenCharacterDamageTaken
    {
        get { return _whenCharacterDamageTaken; }
    }

    public IObservable<ICharacterDamageAssociation> WhenCharacterDied
    {
        get { return _whenCharacterDied; }
    }

    public IObservable<ICharacterMoneyAssociation> WhenWalletUpdated
    {
        get { return _whenWalletUpdated; }
    }


    private readonly ICharacterFactory _factory;

    /// <summary>
    /// Subscriptions for each character, added in CreateCharacter and disposed and removed in
    /// HandleCharacterDeath.
    /// </summary>
    private readonly Dictionary<ICharacterController, List<IDisposable>> _subscriptions =
        new Dictionary<ICharacterController, List<IDisposable>>();

    private readonly ISubject<ICharacterController> _whenCharacterSpawned = new Subject<ICharacterController>();
    private readonly ISubject<ICharacterDamageAssociation> _whenCharacterDamageTaken = new Subject<ICharacterDamageAssociation>();
    private readonly ISubject<ICharacterDamageAssociation> _whenCharacterDied = new Subject<ICharacterDamageAssociation>();
    private readonly ISubject<ICharacterMoneyAssociation> _whenWalletUpdated = new Subject<ICharacterMoneyAssociation>();

    public CharacterManager(ICharacterFactory fac, IWalletManager wallets, IDebugInputEvents debug)
    {
        PlayerCharacters = new List<ICharacterController>();
        _factory = fac;

        // Each wallet the factory creates is passed on to the wallet manager.
        _factory.WhenNewWalletCreated.Subscribe(wallets.AddCharacterWallet);

        debug.WhenKillAll.Subscribe(HandleKillAll);
        debug.WhenApplyForce.Subscribe(HandleApplyForceRequest);
    }

    public ICharacterController CreateCharacter(ICharacterModel model, CharacterType type)
    {
        ICharacterController c = null;
        switch (type)
        {
            case CharacterType.Human:
                c = _factory.CreateStandardHuman(model);
                // Drops any earlier player entry with the same Id, so a recreated human replaces
                // its old controller instead of being listed twice.
                RemoveExisting(c);
                PlayerCharacters.Add(c);
                break;
            case CharacterType.EnemyAgent:
                c = _factory.CreateEnemyAgent(model);
                break;
			// Built with the standard human factory method but not added to PlayerCharacters, so
			// it gets no damage or kill credit here.
			case CharacterType.Tf2Heavy:
				c = _factory.CreateStandardHuman (model);
				break;
			case CharacterType.Statue:
				c = _factory.CreateStatue(model);
				break;

            // Unsupported types return null and get no subscriptions.
            default:
                Debug.LogError("CreateCharacter: Type not supported: " + type);
                break;
        }

        if (c != null)
        {
            var sub0 = c.WhenSpawn.Subscribe((x) => _whenCharacterSpawned.OnNext(x));
            var sub1 = c.WhenWalletUpdated.Subscribe((x) => _whenWalletUpdated.OnNext(x));
            var sub2 = c.WhenDamageTaken.Subscribe(HandleCharacterDamage);
            var sub3 = c.WhenDeath.Subscribe(HandleCharacterDeath);
            var sub4 = c.WhenRemove.Subscribe(HandleChacterRemoved);

            // Dictionary.Add throws if the same controller instance is already registered.
            _subscriptions.Add(c, new List<IDisposable> {sub0, sub1, sub2, sub3, sub4});
        }

        return c;
    }

    public void RemoveExisting(ICharacterController c)
    {
       
          

        // Matches by Id rather than by reference, so a new controller that reuses an id evicts the
        // old one.
        if(PlayerCharacters != null && c != null)
        {         
                for (int i = 0; i < PlayerCharacters.Count; i++)
                {
                    ICharacterController existing = PlayerCharacters[i];
                    if (existing.Id == c.Id)
                    {
                      PlayerCharacters.Remove(existing);
                    }
               }
            }
    }
       

    /// <summary>
    /// Linear search by GameObject reference; returns null when no player character owns the
    /// object.
    /// </summary>
    public ICharacterController GetCharacter(GameObject value)
    {
        for (int i = 0; i < PlayerCharacters.Count; i++)
        {
            if (PlayerCharacters[i].MyGameObject == value)
            {
                return PlayerCharacters[i];
            }
        }

        return null;
    }

    public void KillAllPlayerCharacters()
    {
        // Each death swaps the character for its unspawned replacement, so a copy of the living is walked.
        foreach (ICharacterController character in PlayerCharacters.Where(c => c.Statistics.Alive).ToList())
        {
            character.Statistics.Die(null);
        }
    }

    private void HandleKillAll(Unit value)
    {
        KillAllPlayerCharacters();
    }

    private void HandleApplyForceRequest(Vector3 value)
    {
        if (PlayerCharacters.Count > 0 && PlayerCharacters[0] != null)
        {
            // The debug vector is scaled by 100 and applied as an impulse to the first player
            // only.
            PlayerCharacters[0].MyRigidbody.AddForce(value * 100f, ForceMode.Impulse);
        }
    }

    private void HandleChacterRemoved(ICharacterController value)
    {
        PlayerCharacters.Remove(value);
    }

    private void HandleCharacterDamage(ICharacterDamageAssociation info)
    {
        _whenCharacterDamageTaken.OnNext(info);

        if (info.Damage.OriginPlayerId != null)
        {
            // Each origin id credits damage given to the first player with that id; ids with no
            // matching player are skipped.
            info.Damage.OriginPlayerId.ForEach(charId =>
            {
                var found = this.PlayerCharacters.Where(x => x.Id == charId);
                if (found.Any())
                {
                    found.First().Statistics.AddDamageGiven(info);
                }
            });
        }
    }

    private void HandleCharacterDeath(ICharacterDamageAssociation args)
    {
        bool killedAdded = false;

        // Subscribers see the death before the character's subscriptions are torn down.
        _whenCharacterDied.OnNext(args);

        // After disposal no further events from this character reach the manager; the indexer
        // throws if the character is not registered, for example on a second death.
        for (int i = 0; i < _subscriptions[args.Character].Count; i++)
        {
            _subscriptions[args.Character][i].Dispose();
        }

        _subscriptions.Remove(args.Character);

        // Kills are credited here in last-man-standing matches (in MostKills the feather that flies
        // to the killer credits it), and only to the first origin id that matches a tracked human.
        if (Locator.GameState.DeathmatchType == DeathmatchType.LastManStanding)
        {
            if (args.Damage != null && args.Damage.OriginPlayerId != null && args.Damage.OriginPlayerId.Length > 0)
            {
                for (int j = 0; j < args.Damage.OriginPlayerId.Length; j++)
                {
                    // With origin ids [3, 5] and both players present, only player 3 gets AddKill,
                    // because killedAdded stays true for the rest of the outer loop.
                    for (int i = 0; i < PlayerCharacters.Count && !killedAdded; i++)
                    {
                        if (PlayerCharacters[i].Id == args.Damage.OriginPlayerId[j])
                        {
                            PlayerCharacters[i].Statistics.AddKill(args);
                            killedAdded = true;
                        }
                    }
                }
            }
        }
    }
}
