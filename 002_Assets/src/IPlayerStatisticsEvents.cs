using System;

/// <summary>
/// Player-level events.
/// </summary>
public interface IPlayerStatisticsEvents
{
    /// <summary>
    /// Character spawned event.
    /// </summary>
    UniRx.IObservable<ICharacterController> WhenSpawn { get; }

    /// <summary>
    /// Life update event.
    /// </summary>
    UniRx.IObservable<int> WhenLifeUpdate { get; }

    /// <summary>
    /// KillStreak update event.
    /// </summary>
    UniRx.IObservable<int> WhenKillStreak { get; }
}
