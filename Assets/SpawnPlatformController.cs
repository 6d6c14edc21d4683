/*
 * Binds one player to one spawn platform view. It registers itself as the player's spawn location,
 * colours the platform, and keeps the inner light row in step with the player's lives or kill
 * total, depending on the deathmatch type. When the player's soul becomes visible, it restarts the
 * platform's fly-in effect. Subscriptions are kept in a list so that Remove can dispose them,
 * while Clear only resets the lights and the aura.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;

internal class SpawnPlatformController : ISpawnLocation, ISpawnPlatformController
{
    private readonly IPlayerController _player;

    private readonly SpawnPlatformView _view;
    /// <summary>
    /// Follows the latest kill streak and selects which light node GetNextKillPointPosition
    /// returns.
    /// </summary>
    private int _killCount;
    private int _lives;

    private readonly List<System.IDisposable> _subs = new List<System.IDisposable>();

    public SpawnPlatformController(SpawnPlatformView spawnPlatform, IPlayerController player)
    {
        _view = spawnPlatform;
        _player = player;

        if (Locator.GameState.DeathmatchType == DeathmatchType.LastManStanding)
        {
            // In last-man-standing, life changes drive the lights at once. In most-kills, only
            // kill-streak updates are subscribed here, and the row is not set until the first one
            // arrives.
            _subs.Add(_player.Statistics.WhenLifeUpdate.Subscribe(HandleLifeChange));
            _lives = _player.Statistics.Lives;
            _view.Lights.SetRowUpTo(LightsSection.Inner, _player.VisualOption.Color, _lives);
        }
        else if (Locator.GameState.DeathmatchType == DeathmatchType.MostKills)
        {
            _subs.Add(_player.Statistics.WhenKillStreak.Subscribe(HandleKillChange));
        }
        else
        {
            Debug.LogError("SpawnPlatformController.HandleSoulSpawn: Implement new DeathmatchType: " +
                           Locator.GameState.DeathmatchType);
        }
        _subs.Add(_player.Soul.WhenVisible.Subscribe(HandleSoulSpawn));

        _player.SetSpawnPoint(this);
        // Lives are read again after the mode branch, so _lives holds the current count in every
        // mode.
        _lives = _player.Statistics.Lives;

        SetColor(_player.VisualOption);
    }

    public Vector3 SpawnPosition
    {
        get { return _view.SpawnPoint.position; }
    }

    public Vector3 GetNextKillPointPosition()
    {
        // For example, kill streak 3 returns the point above the fourth inner light; streaks past
        // the row's end use the last light.
        return _view.GetNodePosition(_killCount);
    }

    public void Clear()
    {
        // Resets the inner row and stops the aura but leaves the subscriptions active; Remove
        // disposes them without touching the lights.
        _view.Lights.SetRow(LightsSection.Inner, _view.Lights.NullColor);
        _view.Clear();
    }

    public void Remove()
    {
        for (var i = 0; i < _subs.Count; i++)
        {
            _subs[i].Dispose();
        }
        _subs.Clear();
    }

    public void SetColor(IVisualOptionModel visualOption)
    {
        _view.Lights.SetCoreColor(visualOption.Color);
        _view.ChangeGlowColor(visualOption.Color);
    }

    private void HandleSoulSpawn(ISoulController value)
    {
        if (_view != null)
        {
            _view.Clear();
            // Last-man-standing passes the stored lives and most-kills passes the kill total; the
            // view lowers either by one to get a light index.
            if (Locator.GameState.DeathmatchType == DeathmatchType.LastManStanding)
            {
                _view.HandleSoulFlyIn(_player.Soul.MyTransform, LightsSection.Inner, _player.VisualOption.Color, _lives);
            }
            else if (Locator.GameState.DeathmatchType == DeathmatchType.MostKills)
            {
                _view.HandleSoulFlyIn(_player.Soul.MyTransform, LightsSection.Inner, _player.VisualOption.Color, _player.Statistics.KillTotal);
            }
            else
            {
                Debug.LogError("SpawnPlatformController.HandleSoulSpawn: Implement new DeathmatchType: " +
                               Locator.GameState.DeathmatchType);
            }
        }
    }

    private void HandleLifeChange(int lives)
    {
        _lives = lives;
        _view.Lights.SetRowUpTo(LightsSection.Inner, _player.VisualOption.Color, _lives);
    }

    private void HandleKillChange(int killStreak)
    {
        _killCount = killStreak;
        // The lights show the kill total, not the streak value that triggered this update.
        _view.Lights.SetRowUpTo(LightsSection.Inner, _player.VisualOption.Color, _player.Statistics.KillTotal);
    }
}
