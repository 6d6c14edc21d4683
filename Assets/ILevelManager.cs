/*
 * Keeps registered levels, loads one by SwordyLevels value, starts it, and reports load, start and
 * completion through observables. It also inherits scene reset requests from IRequestSceneReset.
 */
using System.Collections;
using UniRx;

public interface ILevelManager : IRequestSceneReset 
{
    IBaseLevel Current { get; }

    SwordyLevels PrevLevel { get; }

    bool CharacterDamageEnabled { get; }

    IObservable<IBaseLevel> WhenLevelLoaded { get; }

    IObservable<Unit> WhenLevelStarted { get; }

    IObservable<Unit> WhenLevelComplete { get; }

    void AddLevel(IBaseLevel implementation);

    /// <summary>
    /// Returns an IEnumerator, so loading only advances while something iterates it.
    /// </summary>
    IEnumerator LoadLevel(SwordyLevels value);

    void StartLevel();

    void ClearAllLevels();
}
