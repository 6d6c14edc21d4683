using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks whether to keep new display settings. Confirm keeps them; cancel, or letting the countdown
/// run out, calls the cancel callback to revert them.
/// </summary>
public class PanelKeepSettings : MonoBehaviour
{
    /// <summary>
    /// Both carry a Button; they are GS_Selectables so pad submit reaches them.
    /// </summary>
    [SerializeField] private GS_Selectable _confirm;
    [SerializeField] private GS_Selectable _cancel;
    [SerializeField] private Text _countDownText;
    [SerializeField] private float _countDownSeconds = 10f;

    private readonly ISubject<Unit> _whenCancel = new Subject<Unit>();
    private readonly ISubject<Unit> _whenConfirm = new Subject<Unit>();

    private Action _cancelCallback;
    private float _remaining;
    private bool _counting;

    public IObservable<Unit> WhenCancel { get { return _whenCancel; } }
    public IObservable<Unit> WhenConfirm { get { return _whenConfirm; } }

    private void Awake()
    {
        _confirm.GetComponent<Button>().onClick.AddListener(Confirm);
        _cancel.GetComponent<Button>().onClick.AddListener(Cancel);
    }

    public void SetCancelCallback(Action value)
    {
        _cancelCallback = value;
    }

    public void StartCountDown()
    {
        _remaining = _countDownSeconds;
        _counting = true;
        gameObject.SetActive(true);
        _confirm.Select();
    }

    /// <summary>
    /// Counts in real time, because the game is frozen while the system menu is open.
    /// </summary>
    private void Update()
    {
        if (!_counting)
            return;

        _remaining -= Time.unscaledDeltaTime;
        _countDownText.text = Mathf.CeilToInt(Mathf.Max(_remaining, 0f)).ToString();
        if (_remaining <= 0f)
        {
            Cancel();
        }
    }

    private void Confirm()
    {
        Finish();
        _whenConfirm.OnNext(Unit.Default);
    }

    private void Cancel()
    {
        Finish();
        if (_cancelCallback != null)
        {
            _cancelCallback();
        }
        _whenCancel.OnNext(Unit.Default);
    }

    private void Finish()
    {
        _counting = false;
        gameObject.SetActive(false);
    }
}
