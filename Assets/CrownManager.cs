/*
 * Keeps a crown on the wealthiest character. Each wallet update, and each death of the crown's
 * owner, runs CheckWallets, which compares the richest character with the current leader. On a
 * change the old crown decays, and a new one is spawned and given to the new leader if their coins
 * exceed the settings minimum. SetEnabled(false) stops listening to wallets and destroys any
 * crown.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using UniRx;

public class CrownManager : ICrownManager {
    readonly IWalletManager _wallets;

    ICharacterController _leader;
    IEquipmentController _crown;

    System.IDisposable _subCheckWallets;
    System.IDisposable _subLeaderDied;

    public CrownManager(IWalletManager wallets) {
        _wallets = wallets;

        SetEnabled(true);
    }

    void CheckWallets(IWalletController wallet) {
        // Value.Value suggests the pair's value is itself a wrapper around the coin count.
        var wealthiestCharacter = _wallets.WealthiestCharacter();
        var leadingCharacter = wealthiestCharacter.Key;
        int leadingAmount = wealthiestCharacter.Value.Value;

        // When the richest character has not changed nothing happens, so repeated updates never
        // respawn the crown.
        if (leadingCharacter != _leader) {
            if (_crown != null) {
                _crown.Decay();
                _crown = null;
            }

            // The comparison is strict: with a minimum of 5, a leader holding exactly 5 coins gets
            // no crown. _leader then stays unchanged, so the next check compares against the old
            // leader again.
            if (leadingAmount > Locator.Settings.MinCoinsForCrown) {
                _leader = leadingCharacter;
                GiveCrown(leadingCharacter);
            }
        }
    }

    void GiveCrown(ICharacterController wealthiestCharacter) {
        GameObject go = Object.Instantiate(ResourceDumpMB.Instance.CrownEquipmentPrefab) as GameObject;
        _crown = go.GetComponent<EquipmentController>();
        wealthiestCharacter.GiveEquipment(_crown);

        // The previous crown's death subscription is dropped so only the crown now worn can
        // trigger a recheck.
        if (_subLeaderDied != null) {
            _subLeaderDied.Dispose();
            _subLeaderDied = null;
        }

        // CheckWallets does not read its argument, so null is enough to rerun the leader check.
        _subLeaderDied = _crown.WhenOwnerDied.Subscribe(x => CheckWallets(null));
    }

    public void SetEnabled(bool value) {
        if (!value) {
            if (_subCheckWallets != null) {
                _subCheckWallets.Dispose();
                _subCheckWallets = null;
            }
            if (_crown != null) {
                _crown.Destroy();
                _crown = null;
            }
        }
        else if (_subCheckWallets == null) {
            _subCheckWallets = _wallets.WhenWalletUpdated.Subscribe(CheckWallets);
        }
    }
}
