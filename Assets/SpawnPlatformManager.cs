/*
 * Creates one spawn platform controller per player, choosing the platform from the array by player
 * id, and clears that platform when the player is removed. On destroy, every controller's
 * subscriptions are disposed and the table is emptied.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class SpawnPlatformManager : MonoBehaviour
{
	public SpawnPlatformView[] SpawnPlatforms;

    private readonly Dictionary<IPlayerController, ISpawnPlatformController> _spawnPlatformDictionary = new Dictionary<IPlayerController, ISpawnPlatformController>();

    public void SetupNewPlayer(IPlayerController player)
    {
        // Duplicates are found by id, not by reference, so a different player object that reuses
        // an id is refused. The removal subscription is made before that check, so it also applies
        // to a refused player.
        var p = _spawnPlatformDictionary.Where(x => x.Key.Id == player.Id);
        player.WhenRemoved.Subscribe(HandlePlayerRemoved);
        if (p.None())
        {
            // The player id indexes SpawnPlatforms directly, so ids must run from 0 to the array
            // length minus one.
            ISpawnPlatformController spawnPlatformController = new SpawnPlatformController(SpawnPlatforms[player.Id], player);
            _spawnPlatformDictionary.Add(player, spawnPlatformController);
        }
        else
        {
            Debug.LogError("Player already has a spawn platform");
        }
    }

    private void HandlePlayerRemoved(IPlayerController player)
    {
        if (_spawnPlatformDictionary.Any())
        {
            // The lookup matches by reference, unlike the id check in setup. LINQ First throws if
            // this player is absent while other entries remain.
            var pc = _spawnPlatformDictionary.First(x => x.Key == player);
            var value = pc.Value;
            if (value != null)
            {
                value.Clear();
                _spawnPlatformDictionary.Remove(player);
            }
        }
    }

    private void OnDestroy()
    {
        for (int i = 0; i < _spawnPlatformDictionary.Count; i++)
        {
            var p = _spawnPlatformDictionary.ElementAt(i).Value;
            p.Remove();
        }

        _spawnPlatformDictionary.Clear();
    }

    public void Reset()
    {
    }
}
