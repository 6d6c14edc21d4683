/*
 * Standard spawn-platform zone whose setup adds nothing beyond the base.
 */
using UnityEngine;

public class KeepArenaCTFZone : StandardLevelZone
{
    public override void Setup()
    {
    }
}
