/*
 * Detects goals among ball-tagged colliders inside this trigger. Each ball's local x at entry
 * records its side, and a check that runs once per frame reports a ball once it is more than
 * GoalTriggerOffset beyond the opposite side. Balls that exit are dropped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class SportsballGoalControllerMB : MonoBehaviour, ISportsballGoalController
{
	public float GoalTriggerOffset = 1f;

	private TriggerController _triggerController;
	private Task _goalCheckTask;

	private readonly Dictionary<Collider, float> _potentialGoals = new Dictionary<Collider, float>();
	private readonly ISubject<Collider> _whenGoal = new Subject<Collider>();

	public Transform Transform
	{
		get { return transform; }
	}

	public IObservable<Collider> WhenGoal
	{
		get { return _whenGoal; }
	}

	public void Awake()
	{
		_triggerController = GetComponent<TriggerController>();
		
		_triggerController.WhenEntered.Subscribe(HandleTrigged);
		_triggerController.WhenExited.Subscribe(HandleExit);
	}

	private void HandleTrigged(Collider value)
	{
		if (value.tag == GameConfig.BallTag)
		{
			float whichSide = transform.InverseTransformPoint(value.transform.position).x;
			// Add throws if this collider is already recorded, such as on a second enter before
			// its exit.
			_potentialGoals.Add(value, whichSide);

			if (_goalCheckTask == null)
			{
				_goalCheckTask = new Task(CheckForGoal(), true);
			}
		}
	}

	private IEnumerator CheckForGoal()
	{
		Collider goalCollider = null;

		// Example: an entry x of -0.5 and a later x of 1.2 with offset 1 is a goal. An entry x of
		// exactly 0 counts as the positive side.
		while (_potentialGoals.Count > 0 && goalCollider == null)
		{
			_potentialGoals.ForEach(x =>
			{
				float positionRelative = transform.InverseTransformPoint(x.Key.transform.position).x;

				if (x.Value < 0)
				{
					if (positionRelative > GoalTriggerOffset)
					{
						goalCollider = x.Key;
					}
				}
				else
				{
					if (positionRelative < -GoalTriggerOffset)
					{
						goalCollider = x.Key;
					}
				}
			});

			yield return null;
		}

		if (goalCollider != null)
		{
			_whenGoal.OnNext(goalCollider);
			_potentialGoals.Remove(goalCollider);
			// Restarting after each goal keeps watching the remaining balls. The null branch lets
			// the next entry start a new check.
			_goalCheckTask = new Task(CheckForGoal(), true);
		}
		else
		{
			_goalCheckTask = null;
		}
	}

	private void HandleExit(Collider value)
	{
		if (value.tag == GameConfig.BallTag)
		{
			_potentialGoals.Remove(value);
		}
	}
}
