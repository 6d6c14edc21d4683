/*
 * Tracks how long a stick has gone unused to decide when a tutorial prompt shows. The wait grows
 * as the player uses the stick more, and the controller goes inactive after enough uses.
 */
using System;
using UnityEngine;
using UniRx;

internal class CharacterTutorialInputControllerAxis : ICharacterTutorialInputControllerAxis
{
	private float _lastInputTime;
	private int _usageCount;
	private bool _show;
	
	private readonly ICharacterTutorialModel _model;
	private readonly ISubject<bool> _whenShow = new Subject<bool>();

	public CharacterTutorialInputControllerAxis(ICharacterTutorialModel model)
	{
		_model = model;
		Active = true;
		_show = false;
	}
	
	public bool Active { get; private set; }
	public IObservable<bool> WhenShow { get { return _whenShow; }}
	
	public void HandleUpdate(float deltaTime)
	{
		_lastInputTime += deltaTime;
		// The idle threshold grows with use: Timeout 2 and multiplier 1.004 give 2 s at first and
		// about 2.98 s after 100 counted inputs. WhenShow fires only on the change from hidden to
		// shown.
		if(_lastInputTime > _model.Timeout * Mathf.Pow(_model.UsageMultiplier, _usageCount))
		{
			if(!_show)
			{
				_show = true;
				_whenShow.OnNext(_show);
			}
		}
		
		// Checked on update rather than on input. With the default limit of 100, Active turns
		// false after the 101st counted input.
		if(_usageCount > _model.UsageCountToDisable)
		{
			Active = false;
		}
	}
	
	public void Input(Vector2 value)
	{
		// Any input resets the idle timer, but only inputs above InputMagnitudeReq count as use.
		_lastInputTime = 0;
		if(value.magnitude > _model.InputMagnitudeReq)
		{
			_usageCount ++;
		}
		
		if(_show)
		{
			_show = false;
			_whenShow.OnNext(_show);
		}
	}
	
	public void ResetShow()
	{
		_lastInputTime = 0;
		_show = false;
	}
}
