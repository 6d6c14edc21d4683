/// <summary>
/// Pairs a character with an integer money value; the wallet-updated streams carry this pair.
/// </summary>
public interface ICharacterMoneyAssociation {
	ICharacterController Character{ get; }
	int Value{ get; }
}
