/*
 * Plain data holder for a character's statistics. The three record lists start empty rather than
 * null, Alive and Ready start false, and both health values start at 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterStatisticsModel : ICharacterStatisticsModel
{
	public CharacterStatisticsModel()
	{
		DamageTaken = new List<IDamageInfo>();
		DamageGiven = new List<ICharacterDamageAssociation>();
		Kills = new List<ICharacterDamageAssociation>();
	}
	
	public bool Alive { get; set; }
	public bool Ready { get; set; }
	
	public float StartingHealth { get; set; }
	public float Health { get; set; }

	public List<IDamageInfo> DamageTaken { get; private set; }
	public List<ICharacterDamageAssociation> DamageGiven { get; set; }
	public List<ICharacterDamageAssociation> Kills { get; set; }
}
