/*
 * Level zone that keeps the inherited spawn-platform handling and adds nothing at setup.
 */
using UnityEngine;
using UniRx;

class CampLevelZone : StandardLevelZone 
{
    public override void Setup()
    {

    }
}
