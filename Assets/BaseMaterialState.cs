using UnityEngine;

/// <summary>
/// One temperature state of a material. Entering takes a fresh visual for the state from the
/// visuals manager, exiting cleans it up, and value changes go to it in between.
/// </summary>
public abstract class BaseMaterialState : IMaterialState
{
    private readonly IMaterialVisualsManager _visuals;
    private readonly MaterialType _materialType;

    protected BaseMaterialState(IMaterialVisualsManager visuals, MaterialType materialType, MaterialTemperatureState temperatureState)
    {
        _visuals = visuals;
        _materialType = materialType;
        TemperatureState = temperatureState;
    }

    public MaterialVisualController Visual { get; private set; }

    public MaterialTemperatureState TemperatureState { get; private set; }

    public void HandleEnter()
    {
        Visual = _visuals.GetMaterialVisual(TemperatureState, _materialType);
    }

    public void HandleExit()
    {
        Visual.Cleanup();
    }

    public void HandleValueChange(float temperature, float fuel)
    {
        Visual.HandleValueChange(temperature, fuel);
    }

    /// <summary>
    /// The states have no colour of their own; the visual takes its colour from the model.
    /// </summary>
    public void SetColor(Color value)
    {
    }
}
