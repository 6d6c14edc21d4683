/*
 * Visual effect settings: an effect cube's position, scale and rotation, effect and slide
 * multipliers, and a settable effect color with an override flag.
 */
using UnityEngine;

public interface IVisualMaterialModel {
    Vector3 EffectCubePosition { get; }
    Vector3 EffectCubeScale { get; }
    Vector3 EffectCubeRotation { get; }
    float EffectMultiplier { get; }
    float SlideParticleMultiplier { get; }
    Color EffectColor { get; set; }
    bool EffectOverrideColor { get; }
}
