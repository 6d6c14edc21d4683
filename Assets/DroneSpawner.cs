using UniRx;
using UnityEngine;

/// <summary>
/// Makes the horde's drones: a drone character from the character manager, spawned at the given
/// position, with an agent that drives it through the same input a player's pad would, and a
/// weapon in hand when asked for (ItemType.None picks one at random).
/// </summary>
public class DroneSpawner : IDroneSpawner
{
	// Drone ids start above the players' own.
	private int _nextId = 100;

	public EnemyAgent CreateNewEnemyAgent(Vector3 position, bool spawnWithWeapon = true, ItemType spawnWeaponType = ItemType.None, bool ignoreOtherAgents = true)
	{
		int id = _nextId++;
		var model = new CharacterModelDrone(
			id,
			CharacterType.EnemyAgent.ToString(),
			GameConfig.CharacterTag,
			new PlayerStatisticsController(new PlayerStatisticsModel(1)),
			new VisualOptionModel(id, CharacterVisualOptions.Null, Color.black),
			new CharacterStatisticsModel(),
			true);
		var character = GameManager.Instance.MyCharacterManager.CreateCharacter(model, CharacterType.EnemyAgent);
		character.Spawn(position);

		var agent = character.MyGameObject.AddComponent<BSAgent>();
		character.WhenDeath.Subscribe(agent.HandleDeath);
		agent.SetupAgentBehaviour(character.Input, character, ignoreOtherAgents);

		if (spawnWithWeapon)
		{
			if (spawnWeaponType == ItemType.None)
			{
				ItemType[] weaponTypes = ItemTypeExtension.GetWeaponTypeArray();
				spawnWeaponType = weaponTypes[UnityEngine.Random.Range(0, weaponTypes.Length)];
			}
			character.GiveItem(GameManager.Instance.MyWeaponFactory.GetWeapon(spawnWeaponType, position));
		}
		return agent;
	}
}
