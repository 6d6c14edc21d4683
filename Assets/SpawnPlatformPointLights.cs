/*
 * Manages three rings of emissive lights plus a core light on a spawn platform. Rows are chosen by
 * section, and any unlisted section falls back to the inner row. A row can be lit whole, lit up to
 * a count with the rest reset, or used to find a point above a given light. Points are shown as
 * full dozens on the middle row and the remainder on the outer row.
 */
using UnityEngine;
using System.Linq;

public class SpawnPlatformPointLights : MonoBehaviour
{
    /// <summary>
    /// Distance along each light's up axis used by LightPosition, larger for the outer rings.
    /// </summary>
    private const float OffsetInner = 1.4f;
    private const float OffsetMiddle = 2f;
    private const float OffsetOuter = 3f;
    
	public EmissionColorAnimator[] LightsInner;
	public EmissionColorAnimator[] LightsMiddle;
	public EmissionColorAnimator[] LightsOuter;

	[SerializeField]
	private EmissionColorAnimator _coreColor;

	public Color NullColor { get; private set; }

    public void SetLight(LightsSection section, int i, Color value)
	{
		var row = GetRow(section);
        // The index is not checked and must lie within the chosen row.
        ChangeColor(row[i], value);
    }
    
	public void SetRow(LightsSection section, Color value)
	{
        var row = GetRow(section);
        row.ForEach(x => ChangeColor(x, value));
    }

    public void SetRowUpTo(LightsSection section, Color value, int count)
    {
        var row = GetRow(section);
        var len = row.Count();
        for (int i = 0; i < row.Count(); i++)
	    {
            if (i >= len)
            {
                return;
            }

            // For example, count 3 on a row of 8 lights lights indices 0–2 and resets 3–7 to the
            // colour each read at wake; a count of 0 or less resets them all.
            if (i < count)
	        {
                ChangeColor(row[i], value);
	        }
	        else
	        {
                row[i].ResetColor();
	        }
	    }
    }

    public void SetPoints(Color color, int value)
    {
        int i = 0;
        int c = value;
        // Splits value into dozens and a remainder from 1 to 12: 30 gives i = 2 and c = 6, while
        // exactly 24 gives i = 1 and c = 12, so a full outer row shows instead of an empty one; 0
        // gives 0 and 0.
        while (c > 12)
        {
            c -= 12;
            i += 1;
        }

        SetRowUpTo(LightsSection.Outer, color, c);
        SetRowUpTo(LightsSection.Middle, color, i);
    }

    public Vector3 LightPosition(LightsSection section, int lives)
    {
        var row = GetRow(section);
        int count = row.Count();
        // Only the upper end is clamped; for example, lives 10 with 8 lights uses index 7.
        if (lives >= count)
        {
            lives = count - 1; //lights go from 0-(n-1)
        }
        Transform t = row[lives].Transform;
        float offset = 0f;
        switch (section)
        {
            case LightsSection.Inner:
                offset = OffsetInner;
                break;
            case LightsSection.Middle:
                offset = OffsetMiddle;
                break;
            case LightsSection.Outer:
                offset = OffsetOuter;
                break;
        }
        // The point is raised along the light's own up direction, so it follows the platform's
        // tilt.
        return t.position + t.up * offset;
    }

	public void SetCoreColor(Color value)
	{
	    ChangeColor(_coreColor, value);
	}

    private static void ChangeColor(IEmissionColorAnimator animator, Color color)
    {
        animator.SetEmissionColor(color, true);
    }

    private IEmissionColorAnimator[] GetRow(LightsSection section)
    {
        switch (section)
        {
            case LightsSection.Inner:
                return LightsInner;
            case LightsSection.Middle:
                return LightsMiddle;
            case LightsSection.Outer:
                return LightsOuter;
        }

        // Fallback for any section value not listed above.
        return LightsInner;
    }
}
