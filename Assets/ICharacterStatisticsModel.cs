/*
 * Stores statistics as mutable data: alive and ready flags, starting and current health, and lists
 * of damage taken, damage given and kills. DamageTaken is the only list without a setter.
 */
using System.Collections.Generic;

public interface ICharacterStatisticsModel {
	bool Alive { get; set; }
	bool Ready { get; set; }
	float StartingHealth { get; set; }
	float Health { get; set; }
	List<IDamageInfo> DamageTaken { get; }
	List<ICharacterDamageAssociation> DamageGiven { get; set; }
	List<ICharacterDamageAssociation> Kills { get; set; }
}
