/*
 * Registry and switcher for levels keyed by SwordyLevels. AddLevel stores each level and forwards
 * its start events into one shared stream. LoadLevel swaps Current, points the loaded and complete
 * subscriptions at the new level only, and waits for its load coroutine. StartLevel and
 * CharacterDamageEnabled act on Current, so a level must be loaded first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

internal class LevelManager : IRequestSceneReset, ILevelManager
{
    private readonly Dictionary<SwordyLevels, IBaseLevel> _levels = new Dictionary<SwordyLevels, IBaseLevel>();
    private readonly List<System.IDisposable> _levelSubs = new List<System.IDisposable>();
    private readonly List<System.IDisposable> _curLevelSubs = new List<System.IDisposable>();
    private readonly ISubject<IBaseLevel> _whenLevelLoaded = new Subject<IBaseLevel>();
    private readonly ISubject<Unit> _whenReset = new Subject<Unit>();
    private readonly ISubject<Unit> _whenLevelStarted = new Subject<Unit>();
    private readonly ISubject<Unit> _whenLevelComplete = new Subject<Unit>();

    public IBaseLevel Current { get; private set; }
    public SwordyLevels PrevLevel { get; private set; }
    public bool CharacterDamageEnabled => Current.CharacterDamageEnabled;
    public IObservable<IBaseLevel> WhenLevelLoaded => _whenLevelLoaded;
    public IObservable<Unit> WhenReset => _whenReset;
    public IObservable<Unit> WhenLevelStarted => _whenLevelStarted;
    public IObservable<Unit> WhenLevelComplete => _whenLevelComplete;

    public void AddLevel(IBaseLevel levelImplementation)
    {
        // Dictionary.Add throws on a duplicate name, so each level name can be registered only
        // once.
        _levels.Add(levelImplementation.Name, levelImplementation);
        _levelSubs.Add(levelImplementation.WhenLevelStart.Subscribe(value => { _whenLevelStarted.OnNext(value); }));
    }

    public void ClearAllLevels()
    {
        // Only the start-forwarding subscriptions are disposed; the registered levels stay in the
        // dictionary.
        for (int i = 0; i < _levelSubs.Count; i++)
        {
            _levelSubs[i].Dispose();
        }
    }

    public IEnumerator LoadLevel(SwordyLevels value)
    {
        // Subscriptions to the outgoing level are dropped first, so its later load or complete
        // events no longer reach this manager.
        if (_curLevelSubs.Any())
        {
            _curLevelSubs.ForEach(x =>
            {
                x.Dispose();
            });
            _curLevelSubs.Clear();
        }
        
        IBaseLevel newLevel;
        _levels.TryGetValue(value, out newLevel);
        if (newLevel != null)
        {
            // PrevLevel changes only when a level was already current, so after the first load it
            // keeps its default value.
            if (Current != null)
            {
                PrevLevel = Current.Name;
                Current.UnloadLevel();
            }

            Current = newLevel;
            _curLevelSubs.Add(Current.WhenLoaded.Subscribe(HandleLevelLoaded));
            _curLevelSubs.Add(Current.WhenComplete.Subscribe(HandleLevelComplete));
            // Runs the level's load on the shared coroutine host and resumes only when that load
            // finishes.
            yield return Locator.UnityEvents.StartCoroutine(Current.LoadLevel());
        }
        else
        {
            // An unknown level leaves Current and PrevLevel unchanged.
            Debug.LogError("LevelManager: LoadLevel invalid. " + value + " level not setup.");
        }
    }

    public void StartLevel()
    {
        Current.StartLevel();
    }

    private void HandleLevelLoaded(IBaseLevel value)
    {
        _whenLevelLoaded.OnNext(value);
    }

    private void HandleLevelComplete(IBaseLevel value)
    {
        _whenLevelComplete.OnNext(Unit.Default);
    }
}
