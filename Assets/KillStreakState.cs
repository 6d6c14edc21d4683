/*
 * Turns kill-streak updates into heat and fuel for the character's right-hand item. While no item
 * is held, the amounts are banked and carried into the next item set. A released item's fuel and
 * temperature become the bank, and the banked temperature decays every frame until another item is
 * set.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

internal class KillStreakState : IKillStreakState
{
	public KillStreakState()
	{
	}
}

internal class KillStreakStateManager : IKillStreakStateManager
{
	private readonly List<System.IDisposable> _subs = new List<System.IDisposable>();
	private System.IDisposable _onUpdateSub;
	private readonly ICharacterItemManager _itemManager;
	private float _fuel;
	private float _temperature;
	
	public KillStreakStateManager(ICharacterItemManager itemManager)
	{
		_itemManager = itemManager;
		_subs.Add(_itemManager.WhenItemSet.Subscribe(HandleItemSet));
		_subs.Add(_itemManager.WhenItemReleased.Subscribe(HandleItemReleased));
	}

	public void HandleKillStreakUpdate(int killStreak)
	{
		if(Locator.Settings.KillStreakEnabled)
		{
			Easing easing = new Easing();
			// Maps the streak onto 0 to 1 of KillStreakTotalCount before easing.
			float progress = Mathf.Clamp01(killStreak / Locator.Settings.KillStreakTotalCount);
			float eased = easing.EaseIn(progress, Locator.Settings.KillStreakStepEase);
			
			float temp = Locator.Calc.MinMaxPercentage(Locator.Settings.TempPerKillMin, Locator.Settings.TempPerKillMax, eased);
			float fuel = Locator.Calc.MinMaxPercentage(Locator.Settings.FuelPerKillMin, Locator.Settings.FuelPerKillMax, eased);
			
			// Both values grow as the level goes on: temp 10 with multiplier 0.5 at progress 0.4
			// becomes 10 + 10 * 0.2 = 12.
			temp = temp + (temp * (Locator.Settings.TempMatchProgressMultiplier * Locator.GameState.CurrentLevelProgress));
			fuel = fuel + (fuel * (Locator.Settings.FuelMatchProgressMultiplier * Locator.GameState.CurrentLevelProgress));
			
			if(_itemManager.ItemRight != null)
			{
				_itemManager.ItemRight.MaterialState.AddTemp(temp);
				_itemManager.ItemRight.MaterialState.AddFuel(fuel);
			}
			else
			{
				// With no right-hand item, the amounts go into the bank instead.
				_fuel = _fuel + fuel;
				_temperature = _temperature + temp;
			}
		}
	}
	
	public void HandleDeath()
	{
	}

	private void HandleItemReleased(IUsableItemController item)
	{
		if(item != null)
		{
			_fuel = item.MaterialState.Fuel;
			_temperature = item.MaterialState.Temperature;
		}
		
		// Decay runs on every Unity update from the release until the next item is set.
		_onUpdateSub = Locator.UnityEvents.WhenUpdate.Subscribe(HandleDecay);
	}
	
	/// <summary>
	/// item must not be null. Stops the decay, then raises the new item's fuel and temperature to
	/// the banked values only where the bank is higher. It never lowers them.
	/// </summary>
	private void HandleItemSet(IUsableItemController item)
	{
		if(_onUpdateSub != null) _onUpdateSub.Dispose();
		IMaterialStateManager material = item.MaterialState;
		if(_fuel > material.Fuel)
		{
			item.MaterialState.SetFuel(_fuel);
		}
		if(_temperature > material.Temperature)
		{
			item.MaterialState.SetTemp(_temperature);
		}
	}
	
	private void HandleDecay(Unit value)
	{
		// Only temperature decays; banked fuel keeps its value.
		_temperature -= Locator.Settings.TempDecayPerSecMinActive * Time.deltaTime;
	}
}
