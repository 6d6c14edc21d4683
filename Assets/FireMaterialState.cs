/// <summary>
/// The material burning.
/// </summary>
public class FireMaterialState : BaseMaterialState
{
    /// <summary>
    /// MaterialStateManager creates this once heat reaches IgniteTemp with fuel left and elements
    /// enabled.
    /// </summary>
    public FireMaterialState(IMaterialVisualsManager visuals, MaterialType materialType)
        : base(visuals, materialType, MaterialTemperatureState.Fire)
    {
    }
}
