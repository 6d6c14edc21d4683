/*
 * Handles the end of a match given all players, the winners and the losers, and signals
 * WhenComplete when done. A locator transform and a deathmatch level view are set beforehand.
 */
using System;
using UniRx;
using UnityEngine;

public interface IMatchResults 
{
    IObservable<Unit> WhenComplete { get; }

    void SetLocator(Transform value);

    void HandleMatchComplete(IPlayerController[] allPlayers, IPlayerController[] winners, IPlayerController[] losers);

    void MyDestroy();

    void SetLevelView(IDeathmatchLevelViewRefMB levelView);
}
