/*
 * Deathmatch zone that places three weapon packs at setup, 18 units from the origin forward, right
 * and left, with the side packs raised 5 units.
 */
using UnityEngine;

class PeakArenaDeathmatchZone : DeathmatchZone
{
    public override void Setup()
    {
        var factory = Locator.WeaponFactory;
        factory.CreateWeaponPack(null, Vector3.forward * 18f, Quaternion.identity);
        factory.CreateWeaponPack(null, Vector3.right * 18f + Vector3.up * 5f, Quaternion.Euler(0f, 90f, 0f));
        factory.CreateWeaponPack(null, Vector3.left * 18f + Vector3.up * 5f, Quaternion.Euler(0f, 270f, 0f));
    }
}
