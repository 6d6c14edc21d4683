/*
 * Forwards Unity's OnJointBreak message, with its break force, to WhenJointBroken subscribers.
 * DoDestroy removes only this component.
 */
using UnityEngine;
using UniRx;

internal class JointViewMB : MonoBehaviour, IJointView
{
	private readonly ISubject<float> _whenJointBroken = new Subject<float>();

	public IObservable<float> WhenJointBroken
	{
		get { return _whenJointBroken; }
	}

	public void DoDestroy()
	{
		Destroy(this);
	}

	private void OnJointBreak(float breakForce)
	{
		_whenJointBroken.OnNext(breakForce);
	}
}
