using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A menu element that pad input can reach. Selecting it registers it with the system menu, which
/// then sends it submit and rightward pushes; submit clicks its Button or flips its Toggle, and a
/// rightward push steps its Slider.
/// </summary>
public class GS_Selectable : MonoBehaviour
{
    [SerializeField] private float _sliderStep = 0.1f;

    public void Select()
    {
        EventSystem.current.SetSelectedGameObject(gameObject);
        if (SwordyCanvas.Instance != null && SwordyCanvas.Instance.SystemMenuView != null)
        {
            SwordyCanvas.Instance.SystemMenuView.SetSelectedUiElement(this);
        }
    }

    public virtual void HandleSubmitInput(float value)
    {
        var button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.Invoke();
        }

        var toggle = GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
        }
    }

    /// <summary>
    /// The slider wraps back to its minimum after its maximum, since there is no leftward push.
    /// </summary>
    public virtual void HandleNavRightInput(Vector2 value)
    {
        var slider = GetComponent<Slider>();
        if (slider != null)
        {
            var step = (slider.maxValue - slider.minValue) * _sliderStep;
            slider.value = slider.value >= slider.maxValue ? slider.minValue : Mathf.Min(slider.value + step, slider.maxValue);
        }
    }
}
