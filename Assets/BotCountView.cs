/*
 * Shows the bot count as text and owns the panel's visibility: SetEnabled records the wanted state
 * and shows or hides the panel, while TempEnabled can hide it for a while and brings it back only
 * if SetEnabled last asked for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotCountView : MonoBehaviour
{
    [SerializeField, Header("Bots")]
    private Text _botsCount;

    [SerializeField]
    private Button _botsAdd;

    [SerializeField]
    private Button _botsRemove;

    private bool _enabled;

    public void SetCount(int value)
    {
        _botsCount.text = value.ToString();
    }

    public void SetEnabled(bool value)
    {
        _enabled = value;
        gameObject.SetActive(value);
    }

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
}
