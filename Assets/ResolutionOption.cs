using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the resolution list: shows the resolution and reports it when its button is
/// clicked.
/// </summary>
public class ResolutionOption : MonoBehaviour
{
    [SerializeField] private Text _label;
    [SerializeField] private Button _button;

    public void Setup(Resolution resolution, Action<Resolution> onSelected)
    {
        _label.text = resolution.width + " x " + resolution.height + " @ " + resolution.refreshRate + "Hz";
        _button.onClick.AddListener(() => onSelected(resolution));
    }
}
