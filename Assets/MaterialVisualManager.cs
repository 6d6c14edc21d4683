using UnityEngine;

/// <summary>
/// Holds the visual prefabs of the material states and makes a new instance for each state that
/// asks, since every state cleans up its own.
/// </summary>
public class MaterialVisualManager : MonoBehaviour, IMaterialVisualsManager
{
    public MaterialVisualController NormalVisualPrefab;
    public FireMaterialVisualController FireVisualPrefab;

    /// <summary>
    /// Fire has a visual of its own; every other state gets the normal one. All material types
    /// share the same prefabs.
    /// </summary>
    public MaterialVisualController GetMaterialVisual(MaterialTemperatureState state, MaterialType materialType)
    {
        if (state == MaterialTemperatureState.Fire)
        {
            return Instantiate(FireVisualPrefab);
        }
        return Instantiate(NormalVisualPrefab);
    }
}
