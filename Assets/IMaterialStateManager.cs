using UniRx;
using UnityEngine;

/// <summary>
/// Tracks heat and fuel for a material and changes its temperature state.
/// </summary>
public interface IMaterialStateManager
{
    bool OnFire { get; }

    /// <summary>
    /// Each time the material state changes event will be triggered.
    /// </summary>
    IObservable<MaterialTemperatureState> WhenKillStreakStateSet { get; }

    float Fuel { get; }

    float Temperature { get; }
  
    void Setup(GameObject viewObject);
    
    /// <summary>
    /// Add changes the value relative to its current amount, while Set replaces it.
    /// </summary>
    void AddTemp(float temp);

    void SetTemp(float temp);

    void AddFuel(float fuel);

    void SetFuel(float fuel);

    void SetEnabled(bool value);

    /// <summary>
    /// Marks the object as held or in use, which can change how fast it decays.
    /// </summary>
    void SetInUse(bool value);

    /// <summary>
    /// Handle an impact occuring.
    /// </summary>
	void HandleImpact(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity, ParticleSystem otherParticle);

    /// <summary>
    /// Handle a character sliding for a certain time.
    /// </summary>
    void HandleSlide(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity, ParticleSystem otherParticle);

    /// <summary>
    /// Handle a slide that has ended without without registering as an impact.
    /// </summary>
    void HandleSlideEnd(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity);

    /// <summary>
    /// The two objects are cleaving hitting into each other slightly.
    /// </summary>
    void HandleCleave(CleaveController cleave, ParticleSystem otherParticle);

    /// <summary>
    /// They have exited a cleaving state without becoming fully impacted.
    /// </summary>
    void HandleCleaveEnd(CleaveController cleave, ParticleSystem otherParticle);

    void MyDestroy();
}
