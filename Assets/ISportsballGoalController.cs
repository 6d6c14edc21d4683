/*
 * Goal with a transform and a stream that fires with the collider for each goal.
 */
using UnityEngine;
using UniRx;

public interface ISportsballGoalController {
	Transform Transform { get; }
	IObservable<Collider> WhenGoal { get; }
}
