/*
 * Makes all listed grass renderers share one material instance and feeds the wind direction and
 * strength into that material's shader properties.
 */
using UnityEngine;

public class GrassViewMB : MonoBehaviour, IWindChangeReceiver
{
    public Renderer[] Renderers;

    private Material _material;

    private void Awake()
    {
        if (Renderers.Length > 0)
        {
            _material = Renderers[0].material;
        }

        foreach (var r in Renderers)
        {
            r.material = _material;
        }
    }

    public void SetWind(IWindChangeInfo info)
    {
        _material.SetFloat("_WindX", info.Direction.x);
        // World Z is negated and sent as the shader's Y wind axis.
        _material.SetFloat("_WindY", -info.Direction.z);
        // Speed is half the strength, while the offset amount takes the full strength.
        _material.SetFloat("_WindSpeed", info.Strength * 0.5f);
        _material.SetFloat("_OffsetAmount", info.Strength);
    }
}
