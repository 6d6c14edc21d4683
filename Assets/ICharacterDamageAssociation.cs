/// <summary>
/// Pairs a character controller with one damage info record; the damage, death and kill streams
/// carry this pair.
/// </summary>
public interface ICharacterDamageAssociation {
	ICharacterController Character { get; }
	IDamageInfo Damage { get; }
}
