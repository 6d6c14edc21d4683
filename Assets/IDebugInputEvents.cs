/*
 * Publishes debug commands as streams and inherits scene-reset requests. The streams cover the
 * console toggle, infinite lives, kill all, normal, slow and paused time, an applied force vector
 * and a lives count.
 */
using UnityEngine;
using UniRx;

public interface IDebugInputEvents : IRequestSceneReset{
	IObservable<Unit> WhenDevConsoleToggle { get; }
	IObservable<Unit> WhenInfiniteLives { get; }
	IObservable<Unit> WhenKillAll { get; }
	IObservable<Unit> WhenNormalTime { get; }
	IObservable<Unit> WhenSlowTime { get; }
	IObservable<Unit> WhenTogglePauseTime { get; }
	IObservable<Vector3> WhenApplyForce { get; }
	IObservable<int> WhenSetLives { get; }
}
