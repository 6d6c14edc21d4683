using UnityEngine;

namespace Assets.Components.Objects.Feather
{
    /// <summary>
    /// Scene references of a feather: the visual offset from its pivot, its particles, its own
    /// material and a texture for each character colour.
    /// </summary>
    public interface IFeatherViewRef
    {
        Transform Visual { get; }
        ParticleSystem TrailParticles { get; }
        ParticleSystem SpawnParticles { get; }
        ParticleSystem DespawnParticles { get; }
        Material VisualMaterial { get; }

        Texture GetTexture(CharacterVisualOptions color);
    }
}
