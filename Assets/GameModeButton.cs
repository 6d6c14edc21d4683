/*
 * Animates one game mode button between a selected and a deselected look and passes its clicks on.
 * Clicks on the assigned Unity Button are forwarded through WhenClicked, which exposes the subject
 * only as an IObservable. SetSelect starts a new Task wrapping a coroutine only when the selected
 * state really changes. It first stops any running transition, because both routines write the
 * same temp fields and the same scale and colors. Each routine eases the scale between the two
 * configured values and blends the image and text colors from their current values toward the
 * target color, then snaps to the exact end values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class GameModeButton : MonoBehaviour
{
    [SerializeField]
    private Color _deselectedColor;

    [SerializeField]
    private Color _selectedColor;

    [SerializeField]
    private float _deselectedScale;

    [SerializeField]
    private float _selectedScale;

    [SerializeField]
    private Button _button;

    [SerializeField]
    private Text _text;

    [SerializeField]
    private Image _image;

    /// <summary>
    /// Fed from the button's click stream in Awake; it stays silent if _button is not assigned.
    /// </summary>
    private readonly ISubject<Unit> _whenClicked = new Subject<Unit>();

    private RectTransform _rect;

    private bool _selected;

    private const float TransitionTime = 0.1f;

    private Task _transitionTask;

    private float _tempElapsedTime;

    private float _tempPerc;

    private Color _tempImageColor;

    private Color _tempTextColor;

    private float _tempStartTime;

    private readonly Easing _ease = new Easing();

    public IObservable<Unit> WhenClicked
    {
        get
        {
            return _whenClicked;
        }
    }

    private void Awake()
    {
        _rect = GetComponent<RectTransform>();

        if (_button != null)
        {
            _button.OnClickAsObservable().Subscribe((x) =>
            {
                _whenClicked.OnNext(x);
            });
        }
    }

    public void SetSelect(bool value)
    {
        if (value && !_selected)
        {
            _selected = true;
            StopTransition();
            _transitionTask = new Task(AnimateSelectedRoutine(), true);
        }
        else if (!value && _selected)
        {
            _selected = false;
            StopTransition();
            _transitionTask = new Task(AnimateDeselectedRoutine(), true);
        }
    }

    private void StopTransition()
    {
        if (_transitionTask != null)
        {
            _transitionTask.Stop();
            _transitionTask = null;
        }
    }

    private IEnumerator AnimateSelectedRoutine()
    {
        // Uses Time.realtimeSinceStartup, so the animation still advances when Time.timeScale is
        // zero.
        _tempStartTime = Time.realtimeSinceStartup;
        _tempElapsedTime = 0;
        _tempPerc = 0;

        if (_image != null)
        {
            _tempImageColor = _image.color;
        }

        if (_text != null)
        {
            _tempTextColor = _text.color;
        }

        while(_tempElapsedTime < TransitionTime)
        {
            _tempPerc = _ease.EaseIn(_tempElapsedTime/TransitionTime, EaseType.Sine);
            // Scale example: with _deselectedScale 1 and _selectedScale 1.2, an eased value of 0.5
            // gives a uniform scale of 1 + 0.2 * 0.5 = 1.1.
            _rect.localScale = Vector3.one * (_deselectedScale + (_selectedScale-_deselectedScale)*_tempPerc);

            if (_image != null)
            {
                _image.color = Color.Lerp(_tempImageColor, _selectedColor, _tempPerc);
            }

            if (_text != null)
            {
                _text.color = Color.Lerp(_tempTextColor, _selectedColor, _tempPerc);
            }

            _tempElapsedTime += Time.realtimeSinceStartup - _tempStartTime;
            yield return null;
        }

        // The loop can end before the eased value reaches 1, so the final scale and colors are set
        // explicitly here.
        _rect.localScale = Vector3.one * _selectedScale;

        if (_image != null)
        {
            _image.color = _selectedColor;
        }

        if (_text != null)
        {
            _text.color = _selectedColor;
        }
    }

    private IEnumerator AnimateDeselectedRoutine()
    {
        _tempStartTime = Time.realtimeSinceStartup;
        _tempElapsedTime = 0;
        _tempPerc = 0;

        if (_image != null)
        {
            _tempImageColor = _image.color;
        }

        if (null != _text)
        {
            _tempTextColor = _text.color;
        }

        while(_tempElapsedTime < TransitionTime)
        {
            _tempPerc = _ease.EaseOut(_tempElapsedTime/TransitionTime, EaseType.Sine);
            // Scale runs from _selectedScale down to _deselectedScale through (1 - eased value),
            // whatever the current scale is, while colors start from whatever is shown now; an
            // interrupted selection therefore jumps in scale but blends smoothly in color.
            _rect.localScale = Vector3.one * (_deselectedScale + (_selectedScale-_deselectedScale)*(1-_tempPerc));

            if (_image != null)
            {
                _image.color = Color.Lerp(_tempImageColor, _deselectedColor, _tempPerc);
            }

            if (_text != null)
            {
                _text.color = Color.Lerp(_tempTextColor, _deselectedColor, _tempPerc);
            }

            _tempElapsedTime += Time.realtimeSinceStartup - _tempStartTime;
            yield return null;
        }

        _rect.localScale = Vector3.one * _deselectedScale;

        if (_image != null)
        {
            _image.color = _deselectedColor;
        }

        if (_text != null)
        {
            _text.color = _deselectedColor;
        }
    }
}
