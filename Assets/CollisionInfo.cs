/*
 * Data holder implementing ICollisionInfo that bundles a Collision, a CollisionType and a
 * Collider; the constructor stores all three, and each stays settable.
 */
using UnityEngine;

public class CollisionInfo : ICollisionInfo
{
        public Collision Collision { get; set; }
        public CollisionType Type { get; set; }
        public Collider Collider { get; set; }

        public CollisionInfo(Collision collision,
                             CollisionType type,
                             Collider collider)
        {
                Collision = collision;
                Type = type;
                Collider = collider;
        }
}
