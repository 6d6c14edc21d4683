/*
 * Holds a character's shared state. Part of it is fixed tuning values that subclass constructors
 * set through protected setters. The rest is live input and movement flags that input handlers and
 * physics views write every step. SetMoveInput and SetMoveAllowed keep MoveInput and Moving in
 * line with MoveAllowed. Reset is the hook that subclasses override to restore control and health.
 */
using UnityEngine;

public abstract class BaseCharacterModel : ICharacterModel, IVisualMaterialModel
{
    protected BaseCharacterModel()
    {
    }

    #region ICharacterModel implementation

    public int Id { get; protected set; }
    public string Name { get; protected set; }
    public string Tag { get; protected set; }
    public bool IsPlayerCharacter { get; protected set; }

    /// <summary>
    /// Lower bound of a dash: CharacterMovementController raises SpeedAcc to DashMaxSpeed and lets
    /// it decay back down to this value.
    /// </summary>
    public float DashStartSpeed { get; protected set; }

    public float DashMaxSpeed { get; protected set; }

    public Vector3 SpawnOffset { get; protected set; }

    public Color BaseColor { get; protected set; }

    public Color HurtColor { get; protected set; }

    public float DamageReceivedMult { get; protected set; }

    public float SliceDamageReceivedMult { get; protected set; }

    public Vector3 AwardOffsetOne { get; protected set; }
    public Vector3 AwardOffsetTwo { get; protected set; }
    public Vector3 ResultsFeathersOffset { get; protected set; }

    public IVisualOptionModel VisualOption { get; set; }

    public bool AllowControl { get; set; }

    /// <summary>
    /// Per-step acceleration factor read by CharacterMovementView; it has a public setter because
    /// the dash coroutine raises it and then decays it.
    /// </summary>
    public float SpeedAcc { get; set; }

    public float SpeedAccMax { get; protected set; }

    public float VelocityMax { get; protected set; }

    public float AirControlRatio { get; protected set; }

    public bool DashActive { get; set; }

    public bool IsGrounded { get; set; }

    public bool Moving { get; protected set; }

    public bool MoveAllowed { get; protected set; }

    public Vector3 MoveInput { get; set; }
    public Vector3 LookInput { get; set; }

    public bool JumpAllowed { get; set; }

    public bool JumpRequested { get; set; }

    public GameObject Prefab { get; protected set; }

    public MaterialType MaterialType { get; protected set; }

    public ICharacterStatisticsModel CharacterStatistics { get; protected set; }

    public IPlayerStatisticsController PlayerStatistics { get; protected set; }

    public Vector3 EffectCubePosition { get; protected set; }

    public Vector3 EffectCubeScale { get; protected set; }

    public Vector3 EffectCubeRotation { get; protected set; }

    public float EffectMultiplier { get; protected set; }
    public float SlideParticleMultiplier{ get; protected set; }

    public Color EffectColor { get; set; }
    public bool EffectOverrideColor { get; protected set; }

    #endregion

    public void SetMoveInput(Vector3 value)
    {
        // Input that arrives while movement is disallowed is dropped, so MoveInput keeps the value
        // stored last.
        if (MoveAllowed)
        {
            MoveInput = value;
            // The 0.001 threshold treats tiny stick noise as standing still; for example an input
            // of (0.0005, 0, 0) leaves Moving false.
            Moving = MoveInput.magnitude > 0.001f;
        }
    }

    /// <summary>
    /// Clears input and stops movement, and stores whether movement is allowed.
    /// </summary>
    public void SetMoveAllowed(bool value)
    {
        MoveAllowed = value;
        // This runs for both true and false, so enabling movement also discards any input held
        // from before.
        MoveInput = Vector3.zero;
        Moving = false;
    }

    /// <summary>
    /// Empty by default; subclasses override it to restore control and starting health.
    /// </summary>
    public virtual void Reset()
    {
    }


}
