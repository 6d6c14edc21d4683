/*
 * Zone that forwards new players and resets to its assigned spawn platform manager.
 */
using UnityEngine;

public class StandardLevelZone : LevelZone
{
    public SpawnPlatformManager SpawnPlatforms;

    public override void SetupNewPlayer(IPlayerController value)
    {
        SpawnPlatforms.SetupNewPlayer(value);
    }

    public override void Reset()
    {
        SpawnPlatforms.Reset();
    }
}
