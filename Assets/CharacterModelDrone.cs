/*
 * Configures a non-player character model with fixed movement, dash, colour, damage and effect
 * values. Identity, statistics and the visual option come from the caller, and it uses the
 * standard human prefab. Reset restores control and sets a fixed 100 starting health instead of
 * reading it from settings.
 */
using UnityEngine;

public class CharacterModelDrone : BaseCharacterModel
{
    public CharacterModelDrone(int id, string name, string tag, IPlayerStatisticsController playerStats, 
         IVisualOptionModel visual, ICharacterStatisticsModel stats,
        bool ready)
    {
        Id = id;
        Name = name;
        Tag = tag;
        IsPlayerCharacter = false;

        //Movement
        MoveAllowed = true;
        SpeedAcc = 0.7f;
        SpeedAccMax = 5f;
        VelocityMax = 15f;
        AirControlRatio = 0.5f;
        DashStartSpeed = SpeedAcc;
        // The dash peaks at 0.7 × 30 = 21 and decays back to 0.7.
        DashMaxSpeed = SpeedAcc * 30;
        SpawnOffset = new Vector3(0f, 2f, 0f);
        BaseColor = Color.black;
        HurtColor = Color.red;
        DamageReceivedMult = 1f;
        SliceDamageReceivedMult = 1f;
        JumpAllowed = true;

        Prefab = GameConfig.CharacterPrefabStandardHuman;
        VisualOption = visual;
        MaterialType = MaterialType.HumanFlesh;

        CharacterStatistics = stats;
        // Writes into the passed statistics object, so stats must not be null.
        CharacterStatistics.Ready = ready;
        PlayerStatistics = playerStats;
        EffectCubePosition = Vector3.up * 1f;
        EffectCubeScale = new Vector3(1.4f, 2f, 0.7f);
        EffectCubeRotation = Vector3.zero;
        EffectMultiplier = 2f;
        SlideParticleMultiplier = 1f;
    }

    public override void Reset()
    {
        AllowControl = true;
        CharacterStatistics.StartingHealth = 100f;
        // Current health is set to the starting value, so every reset heals the character fully.
        CharacterStatistics.Health = CharacterStatistics.StartingHealth;
    }
}
