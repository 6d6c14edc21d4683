/*
 * Registers character wallets, streams updated wallets, and returns the wealthiest character
 * paired with its wallet.
 */
using UniRx;
using System.Collections.Generic;

public interface IWalletManager {
    IObservable<IWalletController> WhenWalletUpdated { get;  }

    void AddCharacterWallet(ICharacterWalletAssociation info);
    KeyValuePair<ICharacterController, IWalletController> WealthiestCharacter();
}
