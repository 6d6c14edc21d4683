/*
 * Hides the system cursor after five seconds without mouse movement and shows it again as soon as
 * the mouse moves; with mouse use disallowed, the cursor is hidden and the checks stop.
 */
using UnityEngine;


public class MouseInputController : MonoBehaviour
{
    private const float TimeToShowMouse = 5f;

    [SerializeField] private bool _allowMouse = false;
    private bool _mouseHidden = false;
    private Vector3 _lastMousePosition = Vector3.zero;
    /// <summary>
    /// Starting far in the past means that if the first sampled position already equals the stored
    /// one, the idle timeout has already passed and the cursor is hidden at once.
    /// </summary>
    private float _lastMouseMoveTime = -100f;

    private bool _mouseCheckEnabled = true;

    // Use this for initialization
    void Start ()
    {
		// With mouse disallowed, checks stop and the cursor is hidden for good.
		if (!_allowMouse)
        {
            SetMouseCheckEnabled(false, false);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (_mouseCheckEnabled)
        {
            // Showing is checked before the stored position is updated, since after the update the
            // movement could no longer be seen.
            if (_mouseHidden && _lastMousePosition != Input.mousePosition)
            {
                SetMouseHidden(false);
            }

            if (_lastMousePosition != Input.mousePosition)
            {
                _lastMouseMoveTime = Time.time;
                _lastMousePosition = Input.mousePosition;
            }
            else
            {
                // Hides only after the position has stayed unchanged for more than TimeToShowMouse
                // seconds, and only once, because the hidden flag is checked.
                if (!_mouseHidden && _lastMouseMoveTime + TimeToShowMouse < Time.time)
                {
                    SetMouseHidden(true);
                }
            }
        }
    }

    /// <summary>
    /// mouseShown is independent of checkValue: disabling checks with mouseShown true leaves the
    /// cursor visible for good.
    /// </summary>
    public void SetMouseCheckEnabled(bool checkValue, bool mouseShown)
    {
        _mouseCheckEnabled = checkValue;
        SetMouseHidden(!mouseShown);
    }

    private void SetMouseHidden(bool value)
    {
        _mouseHidden = value;
        Cursor.visible = !value;
    }
}
