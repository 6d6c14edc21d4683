/*
 * Turns lives lost and killstreaks into a single match progress value from 0 to 1 and publishes it
 * on WhenMatchProgressChange. The constructor subscribes to player life changes only when lives
 * are in use. It subscribes to killstreak changes when lives are in use or when the killstreak
 * setting is on. Each event recomputes its own share and publishes the larger of the lives and
 * killstreak shares, unless Override has set a fixed value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class LifeAndKillstreakMatchProgress : IMatchProgress
{
    private float _killStreakHighestPerc;
    private readonly IPlayerManagerStatistics _playerStatistics;
    private readonly Easing _ease;
    private readonly List<IPlayerKillstreakAssociation> _killStreaks = new List<IPlayerKillstreakAssociation>();
    private bool _inUse = true;
    private bool _override;
    private float _overrideValue;

    private readonly List<IDisposable> _subs = new List<IDisposable>();
    private readonly ISubject<float> _whenMatchProgressChange = new Subject<float>();

    public LifeAndKillstreakMatchProgress(IPlayerManagerStatistics playerStatistics)
    {
        _ease = new Easing();

        if (Locator.GameState.UsingLives)
        {
                LivesOverallProgress = 0;
                _playerStatistics = playerStatistics;
                GameManager.Instance.MyPlayerManager.WhenLifeChange.Subscribe(HandleLifeChange);
                GameManager.Instance.MyPlayerManager.WhenKillStreakChange.Subscribe(HandleKillStreak);
        }
        
        // Killstreak feature has been indepedently enabled
        if (Locator.Settings.KillStreakEnabled)
        {
          _subs.Add(GameManager.Instance.MyPlayerManager.WhenKillStreakChange.Subscribe(HandleKillStreak));
        }
    }

    public IObservable<float> WhenMatchProgressChange
    {
        get { return _whenMatchProgressChange; }
    }

    public float LivesOverallProgress { get; private set; }

    /// <summary>
    /// Publishes at once, so turning the override off also re-sends the computed value.
    /// </summary>
    public void Override(bool enabled, float value = 0f)
    {
        _override = enabled;
        _overrideValue = value;
        UpdateMatchProgress();
    }

    private void HandleLifeChange(IPlayerController player)
    {
        if (_inUse)
        {
            float rawPercentage = _playerStatistics.LifeTotalOverallPercentage();
            // The multiplier lets progress reach full before all lives are gone. A raw value of
            // 0.3 with multiplier 2 gives 0.6, while 0.7 gives 1.4, which is clamped to 1 before
            // the quartic ease-in.
            float linearMaxedPercentage = Mathf.Min(rawPercentage*Locator.Settings.MatchProgressLifeTotalMultiplier, 1f);
            float curvedPercentage = _ease.EaseIn(linearMaxedPercentage, EaseType.Quartic);

            LivesOverallProgress = curvedPercentage;
            UpdateMatchProgress();
        }
    }

    private void HandleKillStreak(IPlayerKillstreakAssociation info)
    {
        if (_inUse)
        {
            // Each player keeps one entry, replaced by the newest event, so a reset streak lowers
            // that player's value.
            if (_killStreaks.Any(x => x.Player == info.Player))
            {
                _killStreaks.RemoveAll(x => x.Player == info.Player);
            }
            _killStreaks.Add(info);

            IOrderedEnumerable<IPlayerKillstreakAssociation> sorted = _killStreaks.OrderBy(x => x.Killstreak);
            // The highest streak is the last one after an ascending sort. Streaks of 2 and 4 with
            // a maximum of 10 give 0.4, and the float cast keeps the division from truncating to
            // 0.
            int highestCount = sorted.Last().Killstreak;

            _killStreakHighestPerc = Mathf.Min(highestCount/(float) Locator.Settings.KillStreakMaxTotal, 1);
            UpdateMatchProgress();
        }
    }

    private void UpdateMatchProgress()
    {
        float target = _overrideValue;
        if (!_override)
        {
            target = Mathf.Max(LivesOverallProgress, _killStreakHighestPerc);
        }

        _whenMatchProgressChange.OnNext(target);
    }
}
