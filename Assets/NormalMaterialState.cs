/// <summary>
/// The material at rest, not burning.
/// </summary>
public class NormalMaterialState : BaseMaterialState
{
    public NormalMaterialState(IMaterialVisualsManager visuals, MaterialType materialType)
        : base(visuals, materialType, MaterialTemperatureState.Normal)
    {
    }
}
