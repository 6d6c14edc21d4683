/*
 * Tracks coin counts per character. Each WalletController counts collected coins and publishes
 * every change. WalletManager registers one wallet per character, relays all their updates through
 * a single stream and finds the richest. On death a wallet drops all its coins as physical gold
 * coin objects.
 */
using UnityEngine;
using UniRx;
using System.Linq;
using System.Collections.Generic;

public class WalletManager : IWalletManager
{
    private readonly Dictionary<ICharacterController, IWalletController> _characterWallets
        = new Dictionary<ICharacterController, IWalletController>();
    private readonly ISubject<IWalletController> _whenWalletUpdated = new Subject<IWalletController>();

    public IObservable<IWalletController> WhenWalletUpdated
    {
        get
        {
            return _whenWalletUpdated;
        }
    }

    /// <summary>
    /// Dictionary.Add throws if the character is already registered.
    /// </summary>
    public void AddCharacterWallet(ICharacterWalletAssociation info)
    {
        _characterWallets.Add(info.Character, info.Wallet);
        info.Wallet.WhenUpdated.Subscribe(x =>
        {
            _whenWalletUpdated.OnNext(info.Wallet);
        });
    }

    /// <summary>
    /// Sorts ascending by coin count and takes the last entry. It throws on an empty manager, and
    /// among tied counts it returns whichever entry enumerates last.
    /// </summary>
    public KeyValuePair<ICharacterController, IWalletController> WealthiestCharacter()
    {
        return _characterWallets.OrderBy(x => x.Value.Value).Last();
    }
}

public class WalletController : IWalletController
{
    private IVibrationController _vibration;
    private readonly ISubject<int> _whenUpdated = new Subject<int>();

    public WalletController(int initial)
    {
        Value = initial;
    }

    public int Value
    {
        get;
        private set;
    }

    public IObservable<int> WhenUpdated
    {
        get
        {
            return _whenUpdated;
        }
    }

    public void HandleCoinGet(ICoinController coin)
    {
        if(_vibration != null)
        {
            _vibration.CoinPickup();
        }
        
        coin.HandleCollected();

        Value++;
        _whenUpdated.OnNext(Value);
    }

    /// <summary>
    /// Emits once per coin. For example, 3 coins publish 2, 1, 0 and spawn three gold coins at pos,
    /// each pushed by twice the collision's relative velocity when the damage has a collision.
    /// </summary>
    public void HandleDeath(IDamageInfo info, Vector3 pos)
    {
        while(Value > 0)
        {
            Value--;
            _whenUpdated.OnNext(Value);

            CoinController coin = new CoinController(new GoldCoinView(GameObject.Instantiate(ResourceDumpMB.Instance.GoldCoinPrefab, pos, Quaternion.identity)));
            if(info.Collision != null)
                coin.AddForce(info.Collision.relativeVelocity * 2f);
        }
    }

    public void SetVibration(IVibrationController value)
    {
        _vibration = value;
    }
}
