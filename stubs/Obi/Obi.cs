// Stands in for Obi (particle cloth simulation library): no cloth is simulated.
using UnityEngine;

namespace Obi
{
    public class ObiWorld : MonoBehaviour
    {
    }

    public class ObiActor : MonoBehaviour
    {
        /// <summary>
        /// Joins the actor to the world that would simulate it.
        /// </summary>
        public void Initialize(ObiWorld world)
        {
        }
    }
}
