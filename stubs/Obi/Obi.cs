// Stands in for Obi (particle cloth simulation library): a world that knows its actors; no cloth is
// simulated.
using System.Collections.Generic;
using UnityEngine;

namespace Obi
{
    public class ObiWorld : MonoBehaviour
    {
        public readonly List<ObiActor> actors = new List<ObiActor>();
    }

    public class ObiActor : MonoBehaviour
    {
        public ObiWorld world;

        /// <summary>
        /// Joins the actor to the world that simulates it.
        /// </summary>
        public void Initialize(ObiWorld world)
        {
            this.world = world;
            if (world != null) world.actors.Add(this);
        }
    }
}
