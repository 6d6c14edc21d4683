/*
 * Deathmatch zone that marks its arena as in progress once started.
 */
using UnityEngine;

public class DeathmatchZone : StandardLevelZone, IDeathmatchZone
{

    protected bool ArenaInProgress;

    public override void StartZone()
    {
        ArenaInProgress = true;
    }

}
