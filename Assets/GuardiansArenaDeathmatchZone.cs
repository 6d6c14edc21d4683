/*
 * At setup, places three weapon packs around the origin: east and west are raised 5 units, south
 * is 34 units back, and each is turned by its yaw to face outward.
 */
using UniRx;
using UnityEngine;

public class GuardiansArenaDeathmatchZone : DeathmatchZone
{
    public override void Setup()
    {
        var factory = Locator.WeaponFactory;
        factory.CreateWeaponPack(null, Vector3.right * 20f + Vector3.up * 5f, Quaternion.Euler(0f, 90f, 0f));
        factory.CreateWeaponPack(null, Vector3.back * 34f, Quaternion.Euler(0f, 180f, 0f));
        factory.CreateWeaponPack(null, Vector3.left * 20f + Vector3.up * 5f, Quaternion.Euler(0f, 270f, 0f));
    }
}
