/*
 * One temperature state of a material with its visual controller, entered, exited and updated with
 * temperature and fuel.
 */
using UnityEngine;

public interface IMaterialState 
{
    MaterialVisualController Visual { get; }

    MaterialTemperatureState TemperatureState { get; }
  
    void HandleEnter();

    void HandleExit();

    void HandleValueChange(float temperature, float fuel);

    void SetColor(Color value);
}
