/*
 * Declares the slow-motion view, with explicit start and stop calls and a bool stream of its
 * active state.
 */
using UniRx;


public interface ICameraSlowmoView {
	IObservable<bool> WhenActiveUpdate { get; }

	void StartSlowmo ();
	void StopSlowmo ();
}
