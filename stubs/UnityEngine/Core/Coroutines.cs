// Stands in for the Unity engine: coroutine handles and the things a coroutine can wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine; yielding it makes the caller wait until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        internal readonly List<Coroutine> _waiters = new List<Coroutine>();
        internal Engine.Wait _wait;
        internal double _resumeAt;
        internal int _frame;
        internal int _stamp;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }
    }

    /// <summary>Waits the given seconds of game time (scaled by Time.timeScale).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    /// <summary>Waits the given seconds of unscaled time.</summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSecondsRealtime(float time)
        {
            _seconds = time;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>
    /// A scene load that completes at the end of the frame in which it was asked for.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal readonly List<Coroutine> _waiters = new List<Coroutine>();

        public bool isDone { get; private set; }

        internal void Complete()
        {
            isDone = true;
            Engine.WakeWaiters(_waiters);
        }
    }
}
