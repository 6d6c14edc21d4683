using UnityEngine;

/// <summary>
/// This interface will count the amount of times InputReceived() has been called and
/// as soon as the timer value is reached it will fire off the timeout event.
/// If you need the AI to check input every other frame, then send a bool 
/// via the interface every frame and based on whit you will either call "ResetCounter"
/// or "InputReceive".
/// </summary>
public interface IInputCheckTimer
{
    /// <summary>
    /// Fires once InputCounter reaches the timer value.
    /// </summary>
    IObservable<UniRx.Unit> WhenTimeout { get; }

    /// <summary>
    /// How many times InputReceived() has been called since last ResetCounter()
    /// </summary>
    int InputCounter { get; }

    /// <summary>
    /// Call this method when the input check has passed
    /// </summary>
    void InputReceived();

    /// <summary>
    /// While inactive the counter should not trigger WhenTimeout.
    /// </summary>
    void SetActive(bool value);

    void ResetCounter();
}
