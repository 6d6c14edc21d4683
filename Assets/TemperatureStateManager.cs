/*
 * Runs a character's burning. Fuel offered by hits switches the material to a fire state, which
 * burns down each frame while sending fire damage through WhenDamage and goes back to the normal
 * state when the fuel runs out. Setup must be called before SetFuel, because SetFuel reads the
 * current state that Setup first creates.
 */
using System;
using UnityEngine;
using UniRx;

internal class TemperatureStateManager : ITemperatureStateManager
{
	private float _fuel;
	
	private IMaterialState _currentState;
	private readonly IVisualMaterialModel _model;
	private readonly IMaterialVisualsManager _materialRef;
	private System.IDisposable _fireUpdateSub;
	private readonly MaterialType _materialType;
	private GameObject _viewObject;
	private bool _setupCalled = false;
	
	private readonly ISubject<IDamageInfo> _whenDamage = new Subject<IDamageInfo>();

	public TemperatureStateManager(IMaterialVisualsManager materialRef, ICharacterModel model)
	{
		_materialRef = materialRef;
		_materialType = model.MaterialType;
		_model = model;
	}
	
	public IObservable<IDamageInfo> WhenDamage { get { return _whenDamage; }}
	
	public void Setup(GameObject viewObject)
	{
		_setupCalled = true;
		_viewObject = viewObject;
		SetCurrent(new NormalMaterialState(_materialRef, _materialType));
	}

	public void SetFuel(float potentialFuel)
	{
		if(potentialFuel > _fuel)
		{
			// Fuel only grows, by half of the gap: fuel 4 offered 10 becomes 7. An offer at or
			// below the current fuel is ignored.
			float toAdd = (potentialFuel - _fuel) / 2;
			_fuel = _fuel + toAdd;
		
			// Enters the fire state and subscribes the per-frame burn only when not already
			// burning.
			if(_currentState.TemperatureState != MaterialTemperatureState.Fire && _fuel > 0)
			{
				SetCurrent(new FireMaterialState(_materialRef, _materialType));
				_fireUpdateSub = Locator.UnityEvents.WhenUpdate.Subscribe(FireUpdate);
			}
		}
	}
	
	/// <summary>
	/// Exits the old state before entering the new one, then binds the new state's visual to the
	/// view object and model.
	/// </summary>
	private void SetCurrent(IMaterialState state)
	{
		if(_currentState != null)
		{
			_currentState.HandleExit();
		}
		
		_currentState = state;
		_currentState.HandleEnter();
		_currentState.Visual.Setup(_viewObject, _model);
	}
	
	private void FireUpdate(Unit value)
	{
		if(_fuel > 0)
		{
			// Fuel burns at rate times multiplier per second, and the damage is scaled by frame
			// time, so damage per second is the same at any frame rate.
			_fuel -= Locator.Settings.FuelBurnRatePerSec * Locator.Settings.FireCharacterBurnRateMultiplier * Time.deltaTime;
			_currentState.HandleValueChange(1, _fuel);
			_whenDamage.OnNext(new DamageInfo(new int[]{}, Locator.Settings.FireCharacterDamage * Time.deltaTime, 0, 0, (Collision)null, (Rigidbody)null, (IWeaponController)null, Locator.Settings.TempFireAddPerSec, 0));
		}
		else
		{
			// Once out of fuel, it returns to the normal state, resets fuel to 0 (the last burn
			// can take it below zero), and disposes the per-frame subscription.
			SetCurrent(new NormalMaterialState(_materialRef, _materialType));
			_fuel = 0;
			_fireUpdateSub.Dispose();
		}
	}
}
