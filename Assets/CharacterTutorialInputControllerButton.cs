/*
 * Counts button presses toward retiring a tutorial prompt, and shows the prompt on request. The
 * prompt hides again after two seconds or on the next input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

internal class CharacterTutorialInputControllerButton : ICharacterTutorialInputControllerButton
{
	private float _lastInputTime;
	private int _usageCount;
	private bool _show;
	
	private readonly ICharacterTutorialModel _model;
	private readonly ISubject<bool> _whenShowUpdate = new Subject<bool>();
	/// <summary>
	/// Coroutine wrapper for the delayed hide. Show stops the previous one before making a new one.
	/// </summary>
	private Task _hideTask;

	public CharacterTutorialInputControllerButton(ICharacterTutorialModel model)
	{
		_model = model;
		Active = true;
		_show = false;
		_hideTask = new Task(HideAfter(), false);
	}
	
	public bool Active { get; private set; }
	public IObservable<bool> WhenShowUpdate { get { return _whenShowUpdate; }}
	
	/// <summary>
	/// Any input resets idle time, and only presses above InputMagnitudeReq count. Unlike the axis
	/// controller, the disable check runs right away here.
	/// </summary>
	public void Input(float value)
	{
		_lastInputTime = 0;
		if(value > _model.InputMagnitudeReq)
		{
			_usageCount ++;
		}
		
		if(_show)
		{
			Hide();
			_hideTask.Stop();
		}
		
		if(_usageCount > _model.UsageCountToDisable)
		{
			Active = false;
		}
	}
	
	private void Hide()
	{
		_show = false;
		_whenShowUpdate.OnNext(_show);
	}
	
	public void Show(float timer)
	{
		_show = true;
		_whenShowUpdate.OnNext(_show);
		if(_hideTask != null)
		{
			_hideTask.Stop();
		}
		_hideTask = new Task(HideAfter(), false);
		_hideTask.Start();
	}
	
	/// <summary>
	/// Waits two seconds, then hides.
	/// </summary>
	private IEnumerator HideAfter()
	{
		yield return new WaitForSeconds(2);
		Hide();
	}
}
