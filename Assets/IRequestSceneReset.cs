/*
 * Exposes a stream that fires when a scene reset is requested.
 */
using UniRx;

public interface IRequestSceneReset {
    IObservable<Unit> WhenReset { get; }
   
}
