/*
 * Counts up to a set duration once started, raises a completion event on the frame after the
 * fraction reaches one, and pushes the current fraction to an attached view on every physics step.
 */
using UniRx;
using UnityEngine;

public abstract class TimerView : MonoBehaviour
{
    /// <summary>
    /// The base version only logs an error, so a view must override this to show anything.
    /// </summary>
    public virtual void ShowPercentage(float perc)
    {
        Debug.LogError("Inheriting class has not yet implemented");
    }
}


public class ClockRotate : TimerView
{
    public GameObject ClockFace;
    private const float Offset = 180f;

    public override void ShowPercentage(float perc)
    {

    }
}

public class TimerController : MonoBehaviour
{
    private float _secondsTotal = 15f;
    private TimerView _view;
    private float _secondsPassed;
    private float _percent;
    private bool _running;


    private readonly ISubject<Unit> _whenComplete = new Subject<Unit>();

    public IObservable<Unit> WhenComplete
    {
        get { return _whenComplete; }
    }

    public void OnComplete()
    {
        _whenComplete.OnNext(Unit.Default);
    }

    private void Awake()
    {
        _view = GetComponent<TimerView>();
    }

    public void SetSeconds(float seconds)
    {
        _secondsTotal = seconds;
    }

    public void StartTimer()
    {
        _running = true;
    }

    private void Update()
    {
        if (_running)
        {
            // Once the clamped fraction hits 1, the next Update raises completion and stops.
            // Elapsed time is never cleared, so calling StartTimer again afterwards completes on
            // the next Update.
            if (_percent < 1f)
            {
                _secondsPassed += Time.deltaTime;
                _percent = Mathf.Clamp01(_secondsPassed / _secondsTotal);
            }
            else
            {
                OnComplete();
                _running = false;
            }
        }
    }

    private void FixedUpdate()
    {
        // Runs whether or not the timer is running, and needs a TimerView on the same object,
        // found in Awake.
        _view.ShowPercentage(_percent);
    }
}
