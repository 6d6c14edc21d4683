/*
 * Republishes each FixedUpdate physics step as a Unit tick, so plain classes can subscribe to
 * physics steps.
 */
using UnityEngine;
using UniRx;

public class ObjectFixedUpdate : MonoBehaviour, IObjectFixedUpdate
{
	private readonly ISubject<Unit> _whenFixedUpdateTick = new Subject<Unit>();

	public IObservable<Unit> WhenFixedUpdateTick
	{
		get { return _whenFixedUpdateTick; }
	}

	private void FixedUpdate()
	{
		_whenFixedUpdateTick.OnNext(Unit.Default);
	}
}
