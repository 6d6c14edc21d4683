/*
 * Flag-mode manager that is given new attackers and defenders, is told when the level begins, and
 * streams the winning players as a list.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UniRx;

internal interface IStandardFlagManager {
    IObservable<List<IPlayerController>> WhenWin { get; }
    void HandleNewAttacker(IPlayerController player);
    void HandleNewDefender(IPlayerController player);
    void HandleLevelBegin();
}
