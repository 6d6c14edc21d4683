/*
 * Internal joint view that signals a break with a float value and offers DoDestroy.
 */
using UniRx;

internal interface IJointView
{
    IObservable<float> WhenJointBroken { get; }

    void DoDestroy();
}
