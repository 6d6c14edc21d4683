using UniRx;
using UnityEngine;

/// <summary>
/// Applies a screen resolution and tells the screen-space views afterwards.
/// </summary>
internal class ScreenResolutionController : IScreenResolutionController
{
    private readonly ISubject<Unit> _whenResolutionChanged = new Subject<Unit>();

    public IObservable<Unit> WhenResolutionChanged { get { return _whenResolutionChanged; } }

    public void SetResolution(int width, int height, bool fullscreen, int refreshRate)
    {
        Screen.SetResolution(width, height, fullscreen, refreshRate);
        _whenResolutionChanged.OnNext(Unit.Default);
    }
}
