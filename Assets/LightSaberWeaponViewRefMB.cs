/*
 * Adds blade transform, collider and trail references to the base weapon view.
 */
using UnityEngine;

public class LightSaberWeaponViewRefMB : WeaponViewRefMB
{
    public Transform BladeContainer;
    public Collider BladeCollider;
    public MeleeWeaponTrail Trail;
}
