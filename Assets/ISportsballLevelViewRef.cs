/*
 * Scene references for a sportsball level: the ball, left and right goals, a score text per side,
 * and a team trigger per side.
 */
using UnityEngine;
using UnityEngine.UI;

public interface ISportsballLevelViewRef : IBaseLevelViewRef {
 
    Transform Ball { get; }
    ISportsballGoalController GoalLeft { get; }
    ISportsballGoalController GoalRight { get; }
    Text ScoreLeft { get; }
    Text ScoreRight { get; }

    TriggerController TeamTriggerLeft { get;  }
    TriggerController TeamTriggerRight { get; }
}
