/*
 * Pushes wind into each listed Cloth as an external acceleration, scaled by the wind strength and
 * a per-object multiplier.
 */
using UnityEngine;

public class EnvironmentClothViewMB : MonoBehaviour, IWindChangeReceiver
{
    public Cloth[] Cloth;

    public float Multiplier = 1f;

    public void SetWind(IWindChangeInfo info)
    {
        for (var i = 0; i < Cloth.Length; i++)
        {
            Cloth[i].externalAcceleration = info.Strength * info.Direction * Multiplier;
        }
    }
}
