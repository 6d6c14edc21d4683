/*
 * Scene references for match results: its own transform and GameObject, the camera location, and
 * the winner and loser placement components.
 */
using UnityEngine;

public interface IMatchResultsViewRef 
{
    Transform MyTransform { get; }

    GameObject MyGameObject { get; }

    Transform CameraLocation { get; }

    Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] PlacementWinners { get; }

    Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] PlacementLosers { get; }
}
