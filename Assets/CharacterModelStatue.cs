/*
 * Configures a stone character model that uses the statue prefab and sits higher award and feather
 * offsets than the human. Movement, dash and damage multipliers are not set here, so they keep
 * their default of zero or false. Reset restores control and full configured health.
 */
using UnityEngine;

public class CharacterModelStatue : BaseCharacterModel
{
    public CharacterModelStatue(int id, string name, string tag, IPlayerStatisticsController playerStats, 
        IVisualOptionModel visual, ICharacterStatisticsModel stats,
        bool ready, bool isPlayerCharacter)
    {
        Id = id;
        Name = name;
        Tag = tag;
        IsPlayerCharacter = isPlayerCharacter;

        SpawnOffset = new Vector3(0f, 2f, 0f);
        BaseColor = Color.grey;
        HurtColor = Color.red;
        AwardOffsetOne = Vector3.up*3.3f;
        AwardOffsetTwo = Vector3.up*4.05f;
        ResultsFeathersOffset = Vector3.up*3.1f + Vector3.back*0.4f;

        Prefab = GameConfig.CharacterPrefabStatue;
        VisualOption = visual;

        // Stone material, unlike the flesh used by the other models.
        MaterialType = MaterialType.Stone;

        CharacterStatistics = stats;
        CharacterStatistics.Ready = ready;
        PlayerStatistics = playerStats;

        EffectCubePosition = Vector3.up * 0.7f + Vector3.back * 0.2f;
        EffectCubeScale = new Vector3(1.4f, 1.4f, 0.7f);
        EffectCubeRotation = Vector3.zero;
        EffectMultiplier = 4f;
        SlideParticleMultiplier = 1f;
    }

    public override void Reset()
    {
        AllowControl = true;
        CharacterStatistics.StartingHealth = Locator.Settings.CharacterHealth;
        CharacterStatistics.Health = CharacterStatistics.StartingHealth;
    }
}
