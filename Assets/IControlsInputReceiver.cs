/*
 * Exposes one controller's inputs as typed handles. There are two axes, two triggers, four action
 * buttons, four pad directions, start, back and four arrow buttons. It also has an input status
 * and an OnUseAction call alongside a WhenUseAction stream.
 */
using UnityEngine;
using UniRx;


public interface IControlsInputReceiver {
	IObservable<Unit> WhenUseAction { get; }

	void OnUseAction ();

	AxisInput Lower { get; }
	AxisInput Upper { get; }
	/// <summary>
	/// Right and Left are TriggerInput, while the action, pad, start, back and arrow entries are
	/// all ButtonInput.
	/// </summary>
	TriggerInput Right { get; }
	TriggerInput Left { get; }
	ButtonInput ActionOne { get;  }
	ButtonInput ActionTwo { get; }
	ButtonInput ActionThree { get; }
	ButtonInput ActionFour { get; }
	ButtonInput PadUp { get; }
	ButtonInput PadDown { get; }
	ButtonInput PadLeft { get; }
	ButtonInput PadRight { get; }
	InputStatus Status { get; }
	ButtonInput Start { get; }
	ButtonInput Back { get; }
	ButtonInput ArrowLeft { get; }
	ButtonInput ArrowRight { get; }
	ButtonInput ArrowUp { get; }
	ButtonInput ArrowDown { get; }
	
}
