/*
 * Shows a 0–1 slider value as a whole percentage, e.g. 0.256 gives "26%".
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowSliderValue : MonoBehaviour
{
    public void UpdateLabel(float value)
    {
        Text myText = GetComponent<Text>();
        if (myText != null)
        {
            myText.text = Mathf.RoundToInt(value * 100) + "%";
        }
    }
}
