/*
 * Drives a material's visuals. Setup binds a GameObject and a visual model, and Cleanup releases
 * them. HandleValueChange takes temperature and fuel. The impact, slide and cleave handlers and
 * their end variants react to contacts. DebugEnabled toggles effect debugging.
 */
using UnityEngine;

public interface IMaterialVisualController
{
    void Setup(GameObject visual, IVisualMaterialModel visualMaterialModel);

    void Cleanup();

    void HandleValueChange(float temperature, float fuel);

    void HandleImpact(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity, ParticleSystem otherParticle);

    void HandleSlide(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity, ParticleSystem otherParticle);

    void HandleSlideEnd(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity);

    void HandleCleave(CleaveController cleave, ParticleSystem otherParticle);

    void HandleCleaveEnd(CleaveController cleave, ParticleSystem otherParticle);

    void DebugEnabled(bool effectsDebug);

}
