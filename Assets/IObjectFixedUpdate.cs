using UniRx;

/// <summary>
/// Lets objects tick along with the character physics.
/// </summary>
public interface IObjectFixedUpdate
{
    /// <summary>
    /// Event triggered by the local character on a each fixed update call.
    /// </summary>
    IObservable<Unit> WhenFixedUpdateTick { get; }
}
