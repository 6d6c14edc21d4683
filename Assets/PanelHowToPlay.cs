using UnityEngine;

/// <summary>
/// Pages through the how-to-play pages: one page per sideways push of the stick, which must come
/// back to the centre before the next.
/// </summary>
public class PanelHowToPlay : MonoBehaviour
{
    [SerializeField] private GameObject[] _pages;

    private int _page;
    private bool _readyForInput = true;

    private void OnEnable()
    {
        ShowPage(0);
    }

    public void HandleNavigateInput(Vector2 value)
    {
        if (_readyForInput && Mathf.Abs(value.x) > 0.5f)
        {
            _readyForInput = false;
            // Wraps at both ends.
            ShowPage((_page + (value.x > 0f ? 1 : _pages.Length - 1)) % _pages.Length);
        }
        else if (Mathf.Abs(value.x) < 0.1f)
        {
            _readyForInput = true;
        }
    }

    private void ShowPage(int page)
    {
        _page = page;
        for (var i = 0; i < _pages.Length; i++)
        {
            _pages[i].SetActive(i == _page);
        }
    }
}
