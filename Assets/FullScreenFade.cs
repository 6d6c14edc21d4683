/*
 * Fades a full-screen black image in or out over a given number of seconds, using a quadratic
 * ease-in-out of elapsed time over total time. Each call stops any running fade first, so only one
 * coroutine writes the colour. Fading in ends with the image clear and disabled and the object
 * inactive. Fading out activates both first and ends fully opaque.
 */
using Foundation.Tasks;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FullScreenFade : MonoBehaviour
{
    #region Unity

    [SerializeField]
    private Image _image = null;

    #endregion

    #region Properties

    private Task _transitionTask;

    private Color _tempColor; // Long lived var for garbage.
    /// <summary>
    /// Shared by both routines. StopTransition keeps only one of them running, so they do not
    /// overwrite each other's progress.
    /// </summary>
    private double _tempElapsedTime;

    private readonly Easing _ease = new Easing();

    #endregion

    #region Public

    /// <summary>
    /// Fades views from black over the time given.
    /// </summary>
    /// <param name="time"></param>
    public void FadeInFromBlack(float time)
    {
        StopTransition();
        _transitionTask = new Task(FadeInRoutine(time), true);
    }

    /// <summary>
    /// Fades views to black over the time given.
    /// </summary>
    /// <param name="time"></param>
    public void FadeOutToBlack(float time)
    {
        StopTransition();
        _transitionTask = new Task(FadeOutRoutine(time), true);
    }

    #endregion

    #region Routines

    private IEnumerator FadeInRoutine(float time)
    {
        // Fade.
        _tempElapsedTime = 0;
        _tempColor = Color.black;

        // A time of zero or less skips the loop and goes straight to the final state. For time 1
        // at 0.5 seconds elapsed, the midpoint of the quadratic ease gives an alpha of 0.5.
        while (time > _tempElapsedTime)
        {
            _tempColor.a = 1 - (float)_ease.EaseInOut(_tempElapsedTime / time, EaseType.Quadratic);

            _image.color = _tempColor;

            _tempElapsedTime += Time.deltaTime;
            yield return null;
        }

        // Set explicitly because the last frame's elapsed time stops short of the end and leaves a
        // little alpha.
        _image.color = new Color(0, 0, 0, 0);
        _image.enabled = false;
        gameObject.SetActive(false);
    }

    private IEnumerator FadeOutRoutine(float time)
    {
        gameObject.SetActive(true);
        _image.enabled = true;

        // Fade.
        _tempElapsedTime = 0;
        _tempColor = Color.black;

        while (time > _tempElapsedTime)
        {
            // The reverse of the fade-in: alpha follows the eased value directly, from 0 up to 1.
            _tempColor.a = _ease.EaseInOut(_tempElapsedTime / time, EaseType.Quadratic);

            _image.color = _tempColor;

            _tempElapsedTime += Time.deltaTime;
            yield return null;
        }

        // Leaves the image active and opaque, so the screen stays black until FadeInFromBlack
        // runs.
        _image.color = new Color(0, 0, 0, 1);
    }

    #endregion

    #region Private

    /// <summary>
    /// Stop current task.
    /// </summary>
    private void StopTransition()
    {
        if (_transitionTask != null)
        {
            _transitionTask.Stop();
            _transitionTask = null;
        }
    }

    #endregion
}
