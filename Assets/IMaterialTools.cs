/*
 * Maps a type string to a MaterialType, and a MaterialType to its density and particle system.
 */
using UnityEngine;

public interface IMaterialTools 
{
	MaterialType GetType(string typeString);

    float GetDensity(MaterialType type);

    ParticleSystem GetParticleSystem(MaterialType type);
}
