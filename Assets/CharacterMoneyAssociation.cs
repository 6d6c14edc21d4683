/// <summary>
/// Immutable pairing of a character with the integer value reported by its wallet update.
/// </summary>
public class CharacterMoneyAssociation : ICharacterMoneyAssociation {
	public CharacterMoneyAssociation(
		ICharacterController character,
		int value){
		Character = character;
		Value = value;
	}
		
	public ICharacterController Character {
		get;
		private set;
	}
	
	public int Value {
		get;
		private set;
	}
}
