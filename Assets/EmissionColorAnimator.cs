/*
 * Drives one renderer's material colour. Switching on sets a half-brightness base colour with full
 * emission in the given colour, switching off sets a plain base colour with black emission, and
 * reset goes back to the colour read at wake.
 */
using UnityEngine;

/// <summary>
/// Controls color changing for objects that are not characters
/// </summary>
public class EmissionColorAnimator : MonoBehaviour, IEmissionColorAnimator
{
    private const float AnimTime = 0.1f;

    private Material _mat;

    private Color _nullColor;

    public Transform Transform
    {
        get { return transform; }
    }

    private void Awake()
    {
        // Reading .material gives this renderer its own material instance, so colour changes here
        // do not reach other objects that share the asset.
        _mat = GetComponent<Renderer>().material;

        _nullColor = _mat.color;
    }

    public void SetEmissionColor(Color color, bool on)
    {
        // For example (1, 0.4, 0) gives a base colour of (0.5, 0.2, 0); alpha is halved as well,
        // since Color times float scales all four channels.
        Color diffuseColor = color * 0.5f;

        if (on)
        {
            _mat.SetColor("_Color", diffuseColor);
            _mat.EnableKeyword("_EMISSION");
            _mat.SetColor("_EmissionColor", color);
        }
        else
        {
            _mat.SetColor("_Color", color);
            _mat.DisableKeyword("_EMISSION");
            _mat.SetColor("_EmissionColor", Color.black);
        }
    }

    public void ResetColor()
    {
        SetEmissionColor(_nullColor, false);
    }
}
