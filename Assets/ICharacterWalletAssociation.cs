/// <summary>
/// Pairs a character with its wallet controller; ICharacterFactory.WhenNewWalletCreated publishes
/// this pair.
/// </summary>
public interface ICharacterWalletAssociation {
	ICharacterController Character { get; }
	IWalletController Wallet { get; }
}
