/*
 * Level zone whose setup, new-player and start hooks have empty bodies.
 */
using UnityEngine;

class MapZone : LevelZone 
{
	public override void SetupNewPlayer(IPlayerController value)
    {
    }

	public override void Setup()
    {
    }

	public override void StartZone()
    {
    }
}
