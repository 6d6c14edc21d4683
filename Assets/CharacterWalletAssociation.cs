/// <summary>
/// Immutable pairing of a character with a wallet controller; the constructor's second argument
/// fills Wallet.
/// </summary>
public class CharacterWalletAssociation : ICharacterWalletAssociation {
	public CharacterWalletAssociation(
		ICharacterController character,
		IWalletController damage){
		Character = character;
		Wallet = damage;
	}
		
	public ICharacterController Character {
		get;
		private set;
	}
	
	public IWalletController Wallet {
		get;
		private set;
	}
}
