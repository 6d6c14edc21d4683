/*
 * Looks up the MaterialVisualController for a temperature state and material type pair.
 */
using UnityEngine;

public interface IMaterialVisualsManager 
{
    MaterialVisualController GetMaterialVisual(MaterialTemperatureState state, MaterialType materialType);
}
