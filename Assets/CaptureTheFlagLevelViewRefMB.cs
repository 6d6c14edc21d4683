/*
 * Holds the inspector-set references and rule values for a capture-the-flag scene. Each one is
 * exposed unchanged through the matching ICaptureTheFlagLevelViewRef property, which
 * CaptureTheFlagLevel reads when it builds its flag manager.
 */
using UnityEngine;

public class CaptureTheFlagLevelViewRefMB : BaseLevelViewRefMB, ICaptureTheFlagLevelViewRef
{
    /// <summary>
    /// These public fields are filled in the Unity inspector; the properties below only expose them
    /// as interface types.
    /// </summary>
    public FlagController FlagRef;
    public WeaponViewRefMB FlagWeaponRef;
    public Transform FlagPovRef;  
    public FlagBaseControllerMB FlagSpawnRef;
    public FlagBaseControllerMB FlagDeliveryRef;
    public Transform ScoreCameraPovRef;
    public TorchColour[] CentralColorTorchesRef;
    public ProgressBannerMB ProgressAttackingRef;
    public ProgressBannerMB ProgressDefendingRef;
    /// <summary>
    /// The two win times go to the attacking and defending ProgressTimerController respectively.
    /// </summary>
    public float WinTimeAttackingRef;
    public float WinTimeDefendingRef;
    public bool ResetTimeWhenFlagResetRef;
    public bool InstantTimeResetRef;
    public bool RespawnFlagIfDefenderPicksUpRef;
    /// <summary>
    /// Read through the DefenderCannotPickUpUntilDelivered property below.
    /// </summary>
    public bool DefendersCannotPickUpUntilDeliveredRef;
    public bool AttackersCannotPickUpOnceDeliveredRef;

    public IFlagController Flag => FlagRef;
    public IWeaponViewRef FlagWeaponView => FlagWeaponRef;
    public Transform FlagPov => FlagPovRef;
    public IFlagBaseController FlagSpawn => FlagSpawnRef;
    public IFlagBaseController FlagDelivery => FlagDeliveryRef;
    public Transform ScoreCameraPov => ScoreCameraPovRef;
    public ITorchColour[] CentralColorTorches => CentralColorTorchesRef;
    public IProgressDisplayController ProgressAttacking => ProgressAttackingRef;
    public IProgressDisplayController ProgressDefending => ProgressDefendingRef;
    public float WinTimeAttacking => WinTimeAttackingRef;
    public float WinTimeDefending => WinTimeDefendingRef;
    public bool ResetTimeWhenFlagReset => ResetTimeWhenFlagResetRef;
    public bool InstantTimeReset => InstantTimeResetRef;
    public bool RespawnFlagIfDefenderPicksUp => RespawnFlagIfDefenderPicksUpRef;
    public bool DefenderCannotPickUpUntilDelivered => DefendersCannotPickUpUntilDeliveredRef;
    public bool AttackersCannotPickUpOnceDelivered => AttackersCannotPickUpOnceDeliveredRef;
}
