/*
 * Drives a weapon's fire look from temperature and fuel. Setup attaches this component under the
 * weapon visual, places both flame particle systems from the model's effect cube and stores the
 * model's multiplier. HandleValueChange turns temperature into a clamped 0 to 1 fraction.
 * UpdateVisual then maps that fraction onto the emission color, light range and light intensity,
 * and maps fuel onto the flame's particle rate, using values from Locator.Settings. Each output is
 * guarded against a missing reference.
 */
using UnityEngine;

public class FireMaterialVisualController : MaterialVisualController
{
#region Editor Properties

    public ParticleSystem FlameDrop;
    public ParticleSystem WeaponFlame;
    public Light FlameLight;

#endregion

#region Fields

    /// <summary>
    /// Base emission color, scaled in UpdateVisual by the eased heat value.
    /// </summary>
    private readonly Color _heat = new Color(255, 60, 25);
    private float _percentage;
    private Easing _ease;
    private float _fuel;
    private float _multiplier;
    private bool _debugSetupCalled;

#endregion

#region MonoBehaviour Methods

    public override void Setup(GameObject visual, IVisualMaterialModel model)
    {
        _debugSetupCalled = true;
        _ease = new Easing();
        Visual = visual;
        Model = model;

        // Unity's object check is false for both null and destroyed visuals.
        if(Visual)
        {
            MyRenderer = Visual.GetComponent<Renderer>();

            //Parent this matvisctrl to the weapon
            transform.parent = Visual.transform;

            //Handle Local Adjustments
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }
        else
        {
            Debug.Log("FireMaterialVisualController visual object null!");
            // Moves the object far away, hides it and destroys this component. Destroy takes
            // effect at the end of the frame, so the rest of Setup still runs.
            transform.localPosition = Vector3.right*90000f;
            gameObject.SetActive(false);
            Destroy(this);
        }
        

        //Set Special Flame Position
        //Set Yield Cube Position
        WeaponFlame.transform.localPosition = model.EffectCubePosition;
        // Both flame systems get the same cube position, rotation and scale from the model. The
        // rotation is read as Euler angles.
        WeaponFlame.transform.localRotation = Quaternion.Euler(model.EffectCubeRotation);
        WeaponFlame.transform.localScale = model.EffectCubeScale;

        //Set Special Flame Position
        //Set Yield Cube Position
        FlameDrop.transform.localPosition = model.EffectCubePosition;
        FlameDrop.transform.localRotation = Quaternion.Euler(model.EffectCubeRotation);
        FlameDrop.transform.localScale = model.EffectCubeScale;

        //Save Model Multiplier
        _multiplier = model.EffectMultiplier;
    }

    public override void HandleValueChange(float temperature, float fuel)
    {
        _fuel = fuel;
        // Example: with TempMax 1000, a temperature of 250 gives 0.25. Anything above the max
        // clamps to 1, and anything below zero clamps to 0.
        _percentage = Mathf.Clamp01(temperature/Locator.Settings.TempMax);
        UpdateVisual();
    }

#endregion

#region Helper Methods

    private void UpdateVisual()
    {
        // Created on demand, because UpdateVisual can run on a component whose Setup never set
        // _ease.
        if(_ease == null)
        {
            _ease = new Easing();
        }

        var easedPercVal = _ease.EaseIn(_percentage, Locator.Settings.ShaderTempEase);
        
        if(Visual != null && MyRenderer != null)
        {
            // Example: an eased value of 0.5 with ShaderMaxTemp 200 gives 0.5 × 0.01 × 200 = 1.
            var emissiveVal = easedPercVal*0.01f*Locator.Settings.ShaderMaxTemp;

            var mat = MyRenderer.material;
            // Setting _EmissionColor alone is not enough; the _EMISSION keyword must also be on
            // for the material to emit.
            mat.EnableKeyword("_EMISSION");
            mat.SetColor("_EmissionColor", _heat*emissiveVal);
            mat.SetColor("_EmissionColorUI", _heat*emissiveVal);
        }

        if(FlameLight != null)
        {
            // The light follows the raw fraction, not the eased one. A fraction of 0.25 gives a
            // quarter of the maximum range and intensity.
            FlameLight.range = Locator.Settings.TempLightMaxRange*_percentage;
            FlameLight.intensity = Locator.Settings.TempLightMaxIntensity*_percentage;
        }

        if(WeaponFlame != null)
        {
            // Fuel as a fraction of MaxFuelUnits × FuelPerKillMin. Locator.Calc.MinMaxPercentage
            // takes it with the particle min and max, and the result is scaled by the model
            // multiplier.
            var fuelPerc = _fuel/(Locator.Settings.MaxFuelUnits*Locator.Settings.FuelPerKillMin);
            WeaponFlame.emissionRate = _multiplier*Locator.Calc.MinMaxPercentage(Locator.Settings.FireParticlesMin,
                                                                                 Locator.Settings.FireParticlesMax,
                                                                                 fuelPerc);
        }
    }

    //Call this method from a weapon specific cleanup
    public override void Cleanup()
    {
        // Nothing beyond the base cleanup.
        base.Cleanup();
    }
#endregion
}
