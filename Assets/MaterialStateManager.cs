using System;
using UniRx;
using UnityEngine;

/// <summary>
/// Heat and fuel of one weapon or item, and the material state they give. Heat at IgniteTemp or
/// above with fuel left sets it alight; fire burns fuel and adds heat until the fuel is gone or
/// elemental weapons are turned off, which also stops it igniting. Heat cools every frame, faster
/// the hotter it is: at the active rates while held, at the faster disabled rates while it lies
/// unheld or elements are off.
/// </summary>
public class MaterialStateManager : IMaterialStateManager
{
    private readonly MaterialType _materialType;
    private readonly IVisualMaterialModel _model;
    private readonly IMaterialVisualsManager _visuals;
    private readonly ISubject<MaterialTemperatureState> _whenKillStreakStateSet = new Subject<MaterialTemperatureState>();
    private readonly Easing _ease = new Easing();

    private IMaterialState _current;
    private GameObject _viewObject;
    private IDisposable _updateSub;
    private bool _enabled = true;
    private bool _inUse;

    public MaterialStateManager(MaterialType materialType, IVisualMaterialModel model, IMaterialVisualsManager visuals)
    {
        _materialType = materialType;
        _model = model;
        _visuals = visuals;
    }

    public bool OnFire
    {
        get { return _current.TemperatureState == MaterialTemperatureState.Fire; }
    }

    public IObservable<MaterialTemperatureState> WhenKillStreakStateSet
    {
        get { return _whenKillStreakStateSet; }
    }

    public float Fuel { get; private set; }

    public float Temperature { get; private set; }

    /// <summary>
    /// Must run before anything else reads the state: it enters the normal state on the view
    /// object and starts the per-frame heat update.
    /// </summary>
    public void Setup(GameObject viewObject)
    {
        _viewObject = viewObject;
        SetCurrent(new NormalMaterialState(_visuals, _materialType));
        _updateSub = Locator.UnityEvents.WhenUpdate.Subscribe(HandleUpdate);
    }

    public void AddTemp(float temp)
    {
        SetTemp(Temperature + temp);
    }

    /// <summary>
    /// Heat stays within 0 and TempMax.
    /// </summary>
    public void SetTemp(float temp)
    {
        Temperature = Mathf.Clamp(temp, 0, Locator.Settings.TempMax);
    }

    public void AddFuel(float fuel)
    {
        SetFuel(Fuel + fuel);
    }

    /// <summary>
    /// Fuel stays within 0 and MaxFuelUnits kills' worth at the minimum per kill, the amount the
    /// fire visual shows as full.
    /// </summary>
    public void SetFuel(float fuel)
    {
        Fuel = Mathf.Clamp(fuel, 0, Locator.Settings.MaxFuelUnits * Locator.Settings.FuelPerKillMin);
    }

    public void SetEnabled(bool value)
    {
        _enabled = value;
    }

    public void SetInUse(bool value)
    {
        _inUse = value;
    }

    public void HandleImpact(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity, ParticleSystem otherParticle)
    {
        _current.Visual.HandleImpact(info, rb, previousVelocity, otherParticle);
    }

    public void HandleSlide(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity, ParticleSystem otherParticle)
    {
        _current.Visual.HandleSlide(info, rb, previousVelocity, otherParticle);
    }

    public void HandleSlideEnd(IDamageInfo info, Rigidbody rb, Vector3 previousVelocity)
    {
        _current.Visual.HandleSlideEnd(info, rb, previousVelocity);
    }

    public void HandleCleave(CleaveController cleave, ParticleSystem otherParticle)
    {
        _current.Visual.HandleCleave(cleave, otherParticle);
    }

    public void HandleCleaveEnd(CleaveController cleave, ParticleSystem otherParticle)
    {
        _current.Visual.HandleCleaveEnd(cleave, otherParticle);
    }

    public void MyDestroy()
    {
        _updateSub.Dispose();
        _current.HandleExit();
    }

    private void HandleUpdate(Unit value)
    {
        if (OnFire)
        {
            SetFuel(Fuel - Locator.Settings.FuelBurnRatePerSec * Time.deltaTime);
            AddTemp(Locator.Settings.TempFireAddPerSec * Time.deltaTime);
            if (Fuel <= 0 || !_enabled)
            {
                SetCurrent(new NormalMaterialState(_visuals, _materialType));
            }
        }
        else if (_enabled && Fuel > 0 && Temperature >= Locator.Settings.IgniteTemp)
        {
            SetCurrent(new FireMaterialState(_visuals, _materialType));
        }

        // The heat fraction, eased, places the cooling rate between the pair's min and max; at the
        // default quartic ease a weapon at half of TempMax cools at about 6% of the way up.
        float eased = _ease.EaseIn(Temperature / Locator.Settings.TempMax, Locator.Settings.TempDecayEase);
        float decayPerSec = _enabled && _inUse
            ? Locator.Calc.MinMaxPercentage(Locator.Settings.TempDecayPerSecMinActive, Locator.Settings.TempDecayPerSecMaxActive, eased)
            : Locator.Calc.MinMaxPercentage(Locator.Settings.TempDecayPerSecMinDisabled, Locator.Settings.TempDecayPerSecMaxDisabled, eased);
        AddTemp(-decayPerSec * Time.deltaTime);

        _current.HandleValueChange(Temperature, Fuel);
    }

    /// <summary>
    /// The old state's visual is cleaned up before the new one is set up on the view object.
    /// </summary>
    private void SetCurrent(IMaterialState state)
    {
        if (_current != null)
        {
            _current.HandleExit();
        }

        _current = state;
        _current.HandleEnter();
        _current.Visual.Setup(_viewObject, _model);
        _whenKillStreakStateSet.OnNext(_current.TemperatureState);
    }
}
