/*
 * Represents one selectable location on the level map, linked to up to eight neighbouring
 * locations by direction. A stick direction is turned into one of eight octants. If a neighbour is
 * set for that octant, a matching flag sound plays, this location drops its highlight, and the
 * neighbour asks the shared MapView to make it the current selection. MapView sets the highlight
 * colors and the visibility of the flag and pole through Select, Deselect, Activate, Show and
 * Hide.
 */
using UnityEngine;

class MapLocation : MonoBehaviour
{
    [SerializeField]
    private MapView _mapView;

    [SerializeField]
    private SwordyLevels _myLevel;

    [SerializeField]
    private MapLocation _selectOnNorth;

    [SerializeField]
    private MapLocation _selectOnNorthEast;

    [SerializeField]
    private MapLocation _selectOnEast;

    [SerializeField]
    private MapLocation _selectOnSouthEast;

    [SerializeField]
    private MapLocation _selectOnSouth;

    [SerializeField]
    private MapLocation _selectOnSouthWest;

    [SerializeField]
    private MapLocation _selectOnWest;

    [SerializeField]
    private MapLocation _selectOnNorthWest;

    [SerializeField]
    private Renderer _selectionVisual;

    [SerializeField]
    private Renderer _poleVisual;

    /// <summary>
    /// Captured in Awake so Deselect can restore the material's original color after Select (white)
    /// or Activate (red).
    /// </summary>
    private Color _selectionColorStart;

    private readonly Color _selectionColorSelected = Color.white;

    private int _tempOctant;

    private float _tempAngle;

    private const string SFX_FlagUp = "UI/Navigation/Flag/FlagUp";

    private const string SFX_FlagDown = "UI/Navigation/Flag/FlagDown";

    private const string SFX_FlagLeft = "UI/Navigation/Flag/FlagLeft";

    private const string SFX_FlagRight = "UI/Navigation/Flag/FlagRight";

    public SwordyLevels MyLevel
    {
        get
        {
            return _myLevel;
        }
    }

    void Awake()
    {
        _selectionColorStart = _selectionVisual.material.color;
    }

    public void Select()
    {
        _selectionVisual.material.color = _selectionColorSelected;
    }

    public void Deselect()
    {
        _selectionVisual.material.color = _selectionColorStart;
    }

    public void Activate()
    {
        _selectionVisual.material.color = Color.red;
    }

    public void HandleNavigated()
    {
        _mapView.HandleSelected(_myLevel);
    }

    public void HandleNavigationInput(Vector2 inputValue)
    {
        _tempAngle = Mathf.Atan2(inputValue.y, inputValue.x);
        // Each octant is a 45 degree sector centred on a direction. Example: input (0, 1) gives an
        // angle of pi/2, 8*(pi/2)/(2*pi) = 2, plus 8 is 10, rounded and mod 8 is 2 (north); input
        // (1, -0.01) gives about -0.01 rad, 7.99 rounds to 8, mod 8 is 0 (east). The +8 keeps the
        // value non-negative before the modulo.
        _tempOctant = (int)Mathf.Round(8 * _tempAngle / (2 * Mathf.PI) + 8) % 8;

        // Right
        if (_tempOctant == 0)
        {
            // Sounds play only when a neighbour exists, so pushing toward an empty direction is
            // silent and changes nothing.
            if (_selectOnEast != null)
            {
                Locator.Audio.PlaySound(SFX_FlagRight);
            }

            DoNavigation(_selectOnEast);
        }
        // NorthEast
        else if (_tempOctant == 1)
        {
            if (_selectOnNorthEast != null)
            {
                Locator.Audio.PlaySound(SFX_FlagRight);
            }

            DoNavigation(_selectOnNorthEast);
        }
        // Up
        else if (_tempOctant == 2)
        {
            if (_selectOnNorth != null)
            {
                Locator.Audio.PlaySound(SFX_FlagUp);
            }

            DoNavigation(_selectOnNorth);
        }
        // NorthWest
        else if (_tempOctant == 3)
        {
            if (_selectOnNorthWest != null)
            {
                Locator.Audio.PlaySound(SFX_FlagLeft);
            }

            DoNavigation(_selectOnNorthWest);
        }
        // Left
        else if (_tempOctant == 4)
        {
            if (_selectOnWest != null)
            {
                Locator.Audio.PlaySound(SFX_FlagLeft);
            }

            DoNavigation(_selectOnWest);
        }
        // SouthWest
        else if (_tempOctant == 5)
        {
            if (_selectOnSouthWest != null)
            {
                Locator.Audio.PlaySound(SFX_FlagLeft);
            }

            DoNavigation(_selectOnSouthWest);
        }
        // Down
        else if (_tempOctant == 6)
        {
            if (_selectOnSouth != null)
            {
                Locator.Audio.PlaySound(SFX_FlagDown);
            }

            DoNavigation(_selectOnSouth);
        }
        // SouthEast
        else if (_tempOctant == 7)
        {
            if (_selectOnSouthEast != null)
            {
                Locator.Audio.PlaySound(SFX_FlagRight);
            }

            DoNavigation(_selectOnSouthEast);
        }
    }

    /// <summary>
    /// HandleNavigated on the neighbour goes through MapView.HandleSelected, which sets and
    /// highlights the neighbour; deselecting here first keeps only one location highlighted.
    /// </summary>
    private void DoNavigation(MapLocation value)
    {
        if (value != null)
        {
            Deselect();
            value.HandleNavigated();
        }
    }

    public void Show()
    {
        _selectionVisual.enabled = true;
        _poleVisual.enabled = true;
    }

    public void Hide()
    {
        _selectionVisual.enabled = false;
        _poleVisual.enabled = false;
    }
}
