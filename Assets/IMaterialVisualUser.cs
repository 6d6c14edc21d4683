/*
 * Anything that exposes a MaterialType for material visuals to use.
 */
using UnityEngine;

public interface IMaterialVisualUser 
{
    MaterialType MaterialType { get; }
}
