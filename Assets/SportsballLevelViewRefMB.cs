/*
 * Exposes the inspector-assigned sportsball scene objects (the ball, both goals, the score texts
 * and the team triggers) through the read-only view reference interface; each property returns its
 * field unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SportsballLevelViewRefMB : BaseLevelViewRefMB, IBaseLevelViewRef, ISportsballLevelViewRef
{
	public Transform BallRef;

	public SportsballGoalControllerMB GoalLeftRef;

	public SportsballGoalControllerMB GoalRightRef;

	public Text ScoreLeftRef;

	public Text ScoreRightRef;

	public TriggerController TeamTriggerLeftRef;

	public TriggerController TeamTriggerRightRef;

	//SPORTSBALL

	public Transform Ball { get { return BallRef; } }

	/// <summary>
	/// Goals are stored as the concrete MonoBehaviour and handed out only as
	/// ISportsballGoalController.
	/// </summary>
	public ISportsballGoalController GoalLeft { get { return GoalLeftRef; } }

	public ISportsballGoalController GoalRight { get { return GoalRightRef; } }

	public Text ScoreLeft { get { return ScoreLeftRef; } }

	public Text ScoreRight { get { return ScoreRightRef; } }

	public TriggerController TeamTriggerLeft { get { return TeamTriggerLeftRef; } }

	public TriggerController TeamTriggerRight { get { return TeamTriggerRightRef; } }
}
