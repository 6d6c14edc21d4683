using System.Collections;
using UniRx;
using UnityEngine;

/// <summary>
/// Hands the Unity frame ticks of its GameObject to plain classes, and lets them start coroutines
/// and destroy objects.
/// </summary>
public class UnityEvents : MonoBehaviour, IUnityEvents
{
    private readonly ISubject<Unit> _whenFixedUpdate = new Subject<Unit>();
    private readonly ISubject<Unit> _whenUpdate = new Subject<Unit>();
    private readonly ISubject<Unit> _whenLateUpdate = new Subject<Unit>();
    private readonly ISubject<Unit> _whenStart = new Subject<Unit>();

    public IObservable<Unit> WhenFixedUpdate { get { return _whenFixedUpdate; } }
    public IObservable<Unit> WhenUpdate { get { return _whenUpdate; } }
    public IObservable<Unit> WhenLateUpdate { get { return _whenLateUpdate; } }
    public IObservable<Unit> WhenStart { get { return _whenStart; } }

    /// <summary>
    /// WhenStart fires one frame after Start: GameManager subscribes during its own Start on this
    /// GameObject, which may run after this one.
    /// </summary>
    private IEnumerator Start()
    {
        yield return null;
        _whenStart.OnNext(Unit.Default);
    }

    private void FixedUpdate()
    {
        _whenFixedUpdate.OnNext(Unit.Default);
    }

    private void Update()
    {
        _whenUpdate.OnNext(Unit.Default);
    }

    private void LateUpdate()
    {
        _whenLateUpdate.OnNext(Unit.Default);
    }

    public void DestroyObj(GameObject obj)
    {
        Destroy(obj);
    }

    public void DestroyObj(Component component)
    {
        Destroy(component);
    }
}
