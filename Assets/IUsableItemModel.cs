/*
 * Settings for a usable item: its type, material, the speed threshold for collisions, drag and
 * angular drag for held and idle states, held type, the full set of hand offsets and hand-rotation
 * settings, and object and material sound names. InUse is the only member declared here with a
 * setter.
 */
using UnityEngine;

public interface IUsableItemModel : IVisualMaterialModel, IPickupInfo {
    bool InUse { get; set; }

    ItemType MyItemType { get; }

    MaterialType MaterialType { get; }
    float ThresholdSpeedForCollision { get; }
    float DragHeld { get; }
    float DragIdle { get; }
    float DragAngularHeld { get; }
    float DragAngularIdle { get; }

    HeldType HeldType { get; }
    
    Vector3 HandOffsetBase { get; }
    Vector3 HandOffsetLeft { get; }
    Vector3 HandOffsetLeft2 { get; }

    Vector3 HandOffsetRight { get; }
    Vector3 HandOffsetRight2 { get; }

    Vector3 HandOffsetBoth { get; }
    Vector3 HandOffsetBoth2 { get; }
    Vector3 HandOffsetBoth3 { get; }
    Vector3 HandOffsetBoth4 { get; }

    bool HandRotationEnabled { get; }
    float HandRotateMax { get; }
    float HandRotateRate { get; }
    string ObjectSound { get; }
    string SoundMaterial { get; }
}
