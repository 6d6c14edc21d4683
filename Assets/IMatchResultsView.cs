/*
 * Builds the match results scene. It creates the view and places winners and losers on their
 * placement slots. It then adds kill feather arrangements and the highest kill and coin awards,
 * and exposes a camera location. CreateKillFeatherArrangements takes the loosers array first,
 * unlike PlaceAllCharacters, and reports through its callback.
 */
using System;
using UnityEngine;

public interface IMatchResultsView 
{
    Transform CameraLocation { get; }

    Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] PlacementWinners { get; }

    Assets.Components.System.Match.MatchResultsCharacterPlacementMB[] PlacementLosers { get; }

    void SetLocator(Transform value);

    void CreateView();

    void PlaceAllCharacters(IPlayerController[] winners, IPlayerController[] losers);

    void CreateKillFeatherArrangements(IPlayerController[] loosers, IPlayerController[] winners, Action callBack);

    void CreateHighestKillCountAward(IPlayerController value);

    void CreateHighestCoinCountAward(IPlayerController value);

    void MyDestroy();
}
