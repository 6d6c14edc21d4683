// Stands in for the Unity engine: MonoBehaviour, the base of scripts; the Engine finds their messages by name.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A script component. Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy and
    /// OnLevelWasLoaded are called by the Engine when the class (or a base) declares them, public or not.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _enabledSent;
        internal bool _started;

        /// <summary>
        /// Runs the routine up to its first yield now, then on from the frame loop; null if the object is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        /// <summary>
        /// Starts the coroutine that the named method of this script returns, passing the value if it takes one.
        /// </summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            return Engine.StartCoroutine(this, Engine.CallMethod(this, methodName, value) as IEnumerator);
        }
    }
}
