using UniRx;

/// <summary>
/// Used to determine the progress of the match from starting
/// lives to one player holding all lives remaining
/// </summary>
public interface IMatchProgress 
{
    /// <summary>
    /// Progress runs from 0 at starting lives to 1 when one player holds all remaining lives.
    /// </summary>
    IObservable<float> WhenMatchProgressChange { get; }

    float LivesOverallProgress { get; }

    /// <summary>
    /// Manually override the match progress value so a certain game event can occur.
    /// Disabling the override will allow the progress to be calculated based off of the 
    /// players life counts.
    /// </summary>
    void Override(bool enabled, float value = 0);
}
