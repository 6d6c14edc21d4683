/*
 * Maps material names to material types and gives each type a density and an optional particle
 * effect.
 */
using UnityEngine;

public class MaterialToolsMB : MonoBehaviour, IMaterialTools
{
    #region Fields (2) 

    public ParticleSystem WoodParticles;
    public ParticleSystem HumanFleshParticles;

    #endregion Fields 

    #region Other Methods (3) 

    /// <summary>
    /// Matches the enum names exactly, with the name Man standing for HumanFlesh. Any other string
    /// falls back to Metal.
    /// </summary>
    public MaterialType GetType(string typeString)
    {
        if (typeString == MaterialType.Metal.ToString())
        {
            return MaterialType.Metal;
        }
        if (typeString == MaterialType.Stone.ToString())
        {
            return MaterialType.Stone;
        }
        if (typeString == MaterialType.Wood.ToString())
        {
            return MaterialType.Wood;
        }
        if (typeString == "Man")
        {
            return MaterialType.HumanFlesh;
        }

        return MaterialType.Metal;
    }

    /// <summary>
    /// Metal and Stone share the same value, and types not listed here return 1. For example,
    /// GetDensity(GetType("Oak")) falls back to Metal and returns 1.
    /// </summary>
    public float GetDensity(MaterialType type)
    {
        if (type == MaterialType.Metal)
        {
            return 1f; // silver dencity is 10.49
        }
        if (type == MaterialType.Stone)
        {
            return 1f; // granite density is 2.5
        }
        if (type == MaterialType.Wood)
        {
            return 0.8f; // not dry wood density is 0.7; dry 0.2
        }
        if (type == MaterialType.HumanFlesh)
        {
            return 0.2f; // HumanFlesh dencity is 1.06
        }

        return 1f;
    }

    /// <summary>
    /// Only Wood has an effect; every other type returns null, which callers must handle.
    /// </summary>
    public ParticleSystem GetParticleSystem(MaterialType type)
    {
        if (type == MaterialType.Wood)
        {
            return WoodParticles;
        }
        return null;
    }

    #endregion Other Methods 
}
