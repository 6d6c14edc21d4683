/*
 * Creates an enemy agent at a position. By default spawnWithWeapon and ignoreOtherAgents are true
 * and the weapon type is ItemType.None.
 */
using UnityEngine;

public interface IDroneSpawner {
	EnemyAgent CreateNewEnemyAgent (Vector3 position, bool spawnWithWeapon = true, ItemType spawnWeaponType = ItemType.None, bool ignoreOtherAgents = true);
}
