/// <summary>
/// Immutable pairing of a character with the damage info it received, used for damage and death
/// events.
/// </summary>
public class CharacterDamageAssociation : ICharacterDamageAssociation {
	public CharacterDamageAssociation(
		ICharacterController character,
		IDamageInfo damage){
		Character = character;
		Damage = damage;
	}
		
	public ICharacterController Character {
		get;
		private set;
	}
	
	public IDamageInfo Damage {
		get;
		private set;
	}
}
