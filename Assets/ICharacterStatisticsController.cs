/*
 * Tracks health, health percentage and the alive and ready flags, and records damage taken, damage
 * given and kills. Die takes optional damage info that defaults to null.
 */
using UniRx;

public interface ICharacterStatisticsController : ICharacterStatisticsEvents{
	bool Ready { get; set; }
	bool Alive { get; }
	float Health { get; }
	float HealthPerc { get; }

	void AddDamageTaken (IDamageInfo info);
	void AddKill (ICharacterDamageAssociation args);
	void AddDamageGiven (ICharacterDamageAssociation args);
	void Die (IDamageInfo info = null);
}
