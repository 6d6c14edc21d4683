/*
 * Configures a human character model, which may or may not be a player. It sets movement, dash,
 * award, feather and effect values, and takes identity, statistics and the visual option from the
 * caller. Reset restores control and sets both starting and current health to the configured
 * character health.
 */
using UnityEngine;

public class CharacterModelStandardHuman : BaseCharacterModel
{
    public CharacterModelStandardHuman(int id, string name, string tag, IPlayerStatisticsController playerStats, 
        IVisualOptionModel visual, ICharacterStatisticsModel stats,
        bool ready, bool isPlayerCharacter)
    {
        Id = id;
        Name = name;
        Tag = tag;
        IsPlayerCharacter = isPlayerCharacter;

        //Movement
        MoveAllowed = true;
        SpeedAcc = 0.85f;
        SpeedAccMax = 7f;
        VelocityMax = 20f;
        AirControlRatio = 0.5f;
        DashStartSpeed = SpeedAcc;
        // The dash starts at 0.85 × 30 = 25.5 and decays back to 0.85.
        DashMaxSpeed = SpeedAcc * 30;
        SpawnOffset = new Vector3(0f, 1.4f, 0f);
        BaseColor = Color.grey;
        HurtColor = Color.red;
        DamageReceivedMult = 1f;
        SliceDamageReceivedMult = 1f;
        JumpAllowed = true;
        // Offsets above the character's origin; the second award sits 0.65 higher than the first
        // so the two do not overlap.
        AwardOffsetOne = Vector3.up*2.1f;
        AwardOffsetTwo = Vector3.up*2.75f;
        ResultsFeathersOffset = Vector3.up*2.1f + Vector3.back*0.4f;

        Prefab = GameConfig.CharacterPrefabStandardHuman;
        VisualOption = visual;
        MaterialType = MaterialType.HumanFlesh;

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
        // Starting health is read from settings again on each reset, so a change to settings
        // applies from the next reset.
        CharacterStatistics.StartingHealth = Locator.Settings.CharacterHealth;
        CharacterStatistics.Health = CharacterStatistics.StartingHealth;
    }
}
