using UnityEngine;

/// <summary>
/// While enabled, destroys its object once the particle system on it, children included, has no
/// particles left. Ships disabled; enabling it lets a finished effect clean itself up.
/// </summary>
public class ParticleExpire : MonoBehaviour
{
    private ParticleSystem _particles;

    private void Awake()
    {
        _particles = GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        if (!_particles.IsAlive(true))
        {
            Destroy(gameObject);
        }
    }
}
