/*
 * Shows or hides a join-info panel: SetEnabled records whether it should be shown, and TempEnabled
 * hides it or, when passed true, shows it again only if SetEnabled last passed true.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Join info view.
/// </summary>
public class JoinInfoView : MonoBehaviour
{
    #region Unity

    [SerializeField]
    private Text _uiText = null;

    #endregion

    #region Properties

    private bool _enabled;

    #endregion

    #region Public

    public void TempEnabled(bool value)
    {
        if (value)
        {
            if (_enabled)
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SetEnabled(bool value)
    {
        _enabled = value;
        gameObject.SetActive(value);
    }

    #endregion
}
