using System;

/// <summary>
/// Player-level events.
/// </summary>
public interface IPlayerStatisticsEvents
{
    /// <summary>
    /// Character spawned event.
    /// </summary>
    IObservable<ICharacterController> WhenSpawn { get; }

    /// <summary>
    /// Life update event.
    /// </summary>
    IObservable<int> WhenLifeUpdate { get; }

    /// <summary>
    /// KillStreak update event.
    /// </summary>
    IObservable<int> WhenKillStreak { get; }
}
