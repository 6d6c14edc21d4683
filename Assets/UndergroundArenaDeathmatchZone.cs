/*
 * Deathmatch zone that places four weapon packs at setup around the origin: 9 units forward, 20
 * units back, and 9 units to each side raised 5 units, each turned by its yaw to face outward.
 */
using UnityEngine;

public class UndergroundArenaDeathmatchZone : DeathmatchZone
{
    public override void Setup()
    {
        var factory = Locator.WeaponFactory;
        factory.CreateWeaponPack(null, Vector3.forward * 9f, Quaternion.identity);
        factory.CreateWeaponPack(null, Vector3.right * 9f + Vector3.up * 5f, Quaternion.Euler(0f, 90f, 0f));
        factory.CreateWeaponPack(null, Vector3.back * 20f, Quaternion.Euler(0f, 180f, 0f));
        factory.CreateWeaponPack(null, Vector3.left * 9f + Vector3.up * 5f, Quaternion.Euler(0f, 270f, 0f));
    }

    private void HandlePlayersOnSideB(UniRx.Unit value)
    {

    }
}
