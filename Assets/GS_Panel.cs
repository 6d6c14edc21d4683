using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A menu page that is shown or hidden as a whole and hands focus to its first element.
/// </summary>
public class GS_Panel : MonoBehaviour
{
    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }

    /// <summary>
    /// Prefers the first GS_Selectable, so the system menu learns the selection; else the first
    /// plain UI Selectable.
    /// </summary>
    public void SelectFirstElement()
    {
        var element = GetComponentInChildren<GS_Selectable>();
        if (element != null)
        {
            element.Select();
            return;
        }

        var selectable = GetComponentInChildren<Selectable>();
        if (selectable != null)
        {
            selectable.Select();
        }
    }
}
