/*
 * Reuses every standard human setting and only replaces the prefab, which the base constructor has
 * already set.
 */
using UnityEngine;

public class CharacterModelTf2Heavy : CharacterModelStandardHuman
{
	public CharacterModelTf2Heavy(int id, string name, string tag, IPlayerStatisticsController playerStats, 
		IVisualOptionModel visual, ICharacterStatisticsModel stats,
		bool ready, bool isPlayerCharacter) : base(id, name, tag, playerStats, visual, stats, ready, isPlayerCharacter)
	{
		Prefab = GameConfig.CharacterPrefabTf2Heavy;
	}
}
