// Stands in for the Unity engine: Ray, what a raycast is cast along; with no physics world, nothing reads it.
namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
        }
    }
}
