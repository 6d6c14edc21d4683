/*
 * Sets width, height, fullscreen and refresh rate, and streams resolution changes.
 */
using UniRx;

internal interface IScreenResolutionController {
    IObservable<Unit> WhenResolutionChanged { get; }
    void SetResolution(int width, int height, bool fullscreen, int refreshRate);
}
