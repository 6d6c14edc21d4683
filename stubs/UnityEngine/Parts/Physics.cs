// Stands in for the Unity engine: physics bodies, colliders, joints, collision data and queries. There is no simulation:
// the components keep the values set on them, and collision messages are sent by the host or a test.

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public enum RigidbodyConstraints { None = 0 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// With no colliders to weigh, the centre of mass is the body's position.
        /// </summary>
        public Vector3 worldCenterOfMass
        {
            get { return transform.position; }
        }

        /// <summary>
        /// Changes the velocity at once by what the force would add in one physics step, per ForceMode.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += VelocityChange(force, mode);
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        /// <summary>
        /// Torque changes the angular velocity as a force changes the velocity, with the mass standing for the inertia.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) angularVelocity += VelocityChange(torque, mode);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        /// <summary>
        /// Pushes away from the explosion centre (lowered by upwardsModifier), fading linearly to nothing at radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            var away = worldCenterOfMass - (explosionPosition - Vector3.up * upwardsModifier);
            var distance = away.magnitude;
            if (explosionRadius > 0 && distance > explosionRadius) return;
            var falloff = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
            AddForce(away.normalized * explosionForce * falloff, mode);
        }

        Vector3 VelocityChange(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return force * Time.fixedDeltaTime / mass;
                case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
                case ForceMode.Impulse: return force / mass;
                default: return force;
            }
        }
    }

    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        PhysicMaterial _material;

        /// <summary>
        /// Never null, as in Unity: a collider given none has a blank material of its own.
        /// </summary>
        public PhysicMaterial material
        {
            get { return _material ?? (_material = new PhysicMaterial()); }
            set { _material = value; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float height = 2;
    }

    /// <summary>
    /// What the physics engine would hand to OnCollisionEnter/Stay/Exit; the host or a test fills it in.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; set; }
        public Rigidbody rigidbody { get; set; }
        public Vector3 relativeVelocity { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];

        /// <summary>
        /// The object hit: the other body's object when it has a rigidbody, else the collider's.
        /// </summary>
        public GameObject gameObject
        {
            get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Collider thisCollider { get; set; }
        public Collider otherCollider { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; }
        public Vector3 normal { get; }
        public Collider collider { get; }
    }

    /// <summary>
    /// Queries find nothing, since there is no physics world.
    /// </summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return new Collider[0];
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
        }
    }

    public enum ConfigurableJointMotion { Locked, Limited, Free }

    public struct SoftJointLimit
    {
        public float limit;
    }

    public struct SoftJointLimitSpring
    {
        public float spring;
        public float damper;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        Vector3 _connectedAnchor;
        bool _autoConfigureConnectedAnchor = true;

        /// <summary>
        /// While auto-configured, the point of the connected body where the anchor lies now; turning
        /// auto-configure off keeps that point.
        /// </summary>
        public Vector3 connectedAnchor
        {
            get { return _autoConfigureConnectedAnchor && connectedBody != null ? connectedBody.transform.InverseTransformPoint(transform.TransformPoint(anchor)) : _connectedAnchor; }
            set { _connectedAnchor = value; }
        }

        public bool autoConfigureConnectedAnchor
        {
            set
            {
                if (_autoConfigureConnectedAnchor && !value)
                {
                    _connectedAnchor = connectedAnchor;
                }
                _autoConfigureConnectedAnchor = value;
            }
        }

        public Vector3 axis = Vector3.right;
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;
        public bool enableCollision;
    }

    public class HingeJoint : Joint
    {
    }

    public class SpringJoint : Joint
    {
        public float spring = 10;
        public float damper = 0.2f;
        public float minDistance;
        public float maxDistance;
    }

    public class ConfigurableJoint : Joint
    {
        public Vector3 secondaryAxis = Vector3.up;
        public bool configuredInWorldSpace;
        public ConfigurableJointMotion xMotion;
        public ConfigurableJointMotion yMotion;
        public ConfigurableJointMotion zMotion;
        public ConfigurableJointMotion angularXMotion;
        public ConfigurableJointMotion angularYMotion;
        public ConfigurableJointMotion angularZMotion;
        public SoftJointLimit linearLimit;
        public SoftJointLimitSpring linearLimitSpring;
        public SoftJointLimitSpring angularXLimitSpring;
        public SoftJointLimitSpring angularYZLimitSpring;
        public SoftJointLimit lowAngularXLimit;
        public SoftJointLimit highAngularXLimit;
        public SoftJointLimit angularYLimit;
    }

    public class Cloth : Component
    {
        public Vector3 externalAcceleration;
    }

    public class WindZone : Component
    {
        public float windMain;
        public float windTurbulence;
        public float windPulseMagnitude;
        public float windPulseFrequency;
    }
}
