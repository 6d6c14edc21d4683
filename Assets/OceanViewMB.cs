/*
 * Shares one ocean material across all listed renderers and maps wind into its shader, with floors
 * so that calm wind still animates the water.
 */
using UnityEngine;

public class OceanViewMB : MonoBehaviour, IWindChangeReceiver
{
    public Renderer[] Renderers;

    private Material _oceanMat;

    private void Awake()
    {
        if (Renderers.Length > 0)
        {
            _oceanMat = Renderers[0].material;
        }

        foreach (var r in Renderers)
        {
            r.material = _oceanMat;
        }
    }

    public void SetWind(IWindChangeInfo info)
    {
        _oceanMat.SetFloat("_WindX", info.Direction.x);
        _oceanMat.SetFloat("_WindY", -info.Direction.z);
        // Each value is a linear map with a floor: strength 0 gives speed 0.2, offset 0.1 and
        // normal 0.3, while strength 1 gives 0.6, 0.3 and 1.0.
        _oceanMat.SetFloat("_WindSpeed", info.Strength * 0.4f + 0.2f);
        _oceanMat.SetFloat("_Offset", info.Strength * 0.2f + 0.1f);
        _oceanMat.SetFloat("_NormalStrength", info.Strength * 0.7f + 0.3f);
    }
}
