using UnityEngine;

/// <summary>
/// The look of one material state on an object. Each state makes its own instance, which rides on
/// the object's visual until the state ends; the base look plays the struck material's particle,
/// and subclasses such as FireMaterialVisualController override the handlers they show.
/// </summary>
public class MaterialVisualController : MonoBehaviour, IMaterialVisualController
{
    protected GameObject Visual { get; set; }
    protected IVisualMaterialModel Model { get; set; }
    protected Renderer MyRenderer { get; set; }

    public virtual void Setup(GameObject visual, IVisualMaterialModel model)
    {
        Visual = visual;
        Model = model;
        MyRenderer = Visual.GetComponent<Renderer>();

        transform.parent = Visual.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Removes this instance, since each state owns the one it was given.
    /// </summary>
    public virtual void Cleanup()
    {
        Destroy(gameObject);
    }

    public virtual void HandleValueChange(float temperature, float fuel)
    {
    }

    public virtual void HandleImpact(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity, ParticleSystem otherParticle)
    {
        PlayParticle(otherParticle, info.Contact.point);
    }

    public virtual void HandleSlide(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity, ParticleSystem otherParticle)
    {
        PlayParticle(otherParticle, info.Contact.point);
    }

    public virtual void HandleSlideEnd(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity)
    {
    }

    public virtual void HandleCleave(CleaveController cleave, ParticleSystem otherParticle)
    {
        PlayParticle(otherParticle, cleave.LatestPosition);
    }

    public virtual void HandleCleaveEnd(CleaveController cleave, ParticleSystem otherParticle)
    {
    }

    public virtual void DebugEnabled(bool effectsDebug)
    {
    }

    /// <summary>
    /// The struck material's particle plays where it was struck; materials without one give null
    /// (MaterialToolsMB.GetParticleSystem).
    /// </summary>
    protected void PlayParticle(ParticleSystem particle, Vector3 position)
    {
        if (particle != null)
        {
            particle.transform.position = position;
            particle.Play();
        }
    }
}
