/*
 * Holds the per-item settings that the controller and the pickup joint read: item and material
 * type, drag values, hand offsets and rotation limits, spring joint settings, sound names and
 * effect settings. The constructor is protected, so only derived types create it.
 */
using UniRx;
using UnityEngine;

public class UsableItemModel : IVisualMaterialModel, IPickupInfo, IUsableItemModel {
    protected UsableItemModel() {
        // Drag defaults are 1 for linear drag and 0.01 for angular drag, held or idle; every other
        // value starts at its type default until a derived type or code in the same assembly sets
        // it.
        DragHeld = 1f;
        DragIdle = 1f;
        DragAngularHeld = 0.01f;
        DragAngularIdle = 0.01f;
    }

    /// <summary>
    /// InUse and EffectColor have public setters; the controller writes InUse on pickup and drop,
    /// and EffectColor from SetCharacterColor.
    /// </summary>
    public bool InUse { get; set; }
    public ItemType MyItemType { get; internal set; }
    public MaterialType MaterialType { get; internal set; }
    public float ThresholdSpeedForCollision { get; internal set; }
    public float DragHeld { get; internal set; }
    public float DragIdle { get; internal set; }
    public float DragAngularHeld { get; internal set; }
    public float DragAngularIdle { get; internal set; }
    public HeldType HeldType { get; internal set; }
    public Vector3 HandOffsetBase { get; internal set; }
    public Vector3 HandOffsetLeft { get; internal set; }
    public Vector3 HandOffsetLeft2 { get; internal set; }
    public Vector3 HandOffsetRight { get; internal set; }
    public Vector3 HandOffsetRight2 { get; internal set; }
    public Vector3 HandOffsetBoth { get; internal set; }
    public Vector3 HandOffsetBoth2 { get; internal set; }
    public Vector3 HandOffsetBoth3 { get; internal set; }
    public Vector3 HandOffsetBoth4 { get; internal set; }
    public bool HandRotationEnabled { get; internal set; }
    public float HandRotateMax { get; internal set; }
    public float HandRotateRate { get; internal set; }
    public float HeldSpringStrength { get; internal set; }
    public float HeldSpringDamper { get; internal set; }
    public float HeldSpringMinDistance { get; internal set; }
    public float HeldSpringMaxDistance { get; internal set; }
    public float HeldSpringBreakForce { get; internal set; }
    public string ObjectSound { get; internal set; }
    public string SoundMaterial { get; internal set; }
    public Vector3 EffectCubePosition { get; internal set; }
    public Vector3 EffectCubeScale { get; internal set; }
    public Vector3 EffectCubeRotation { get; internal set; }
    public float EffectMultiplier { get; internal set; }
    public float SlideParticleMultiplier { get; internal set; }
    public Color EffectColor { get; set; }
    public bool EffectOverrideColor { get; internal set; }
}
