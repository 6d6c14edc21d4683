/*
 * Deathmatch zone that places four weapon packs at setup, one on each side of the origin, each
 * turned to face outward from the centre.
 */
using UnityEngine;

public class LudusArenaDeathmatchZone : DeathmatchZone
{
	public override void Setup()
	{
		var factory = Locator.WeaponFactory;
        factory.CreateWeaponPack(null, Vector3.forward * 9f, Quaternion.identity);
        // Up times zero keeps both side packs at ground height, unlike the raised side packs in
        // the other arenas.
        factory.CreateWeaponPack(null, Vector3.right * 7f + Vector3.up * 0f, Quaternion.Euler(0f, 90f, 0f));
        factory.CreateWeaponPack(null, Vector3.back * 20f, Quaternion.Euler(0f, 180f, 0f));
        factory.CreateWeaponPack(null, Vector3.left * 7f + Vector3.up * 0f, Quaternion.Euler(0f, 270f, 0f));
	}

    private void HandlePlayersOnSideB(UniRx.Unit value)
    {

    }
}
