// Stands in for the Behave behaviour-tree runtime (Behave.Runtime): the types and helpers the generated trees call.
using System;
using System.IO;
using System.Reflection;

namespace Behave.Runtime
{
    public enum BehaveResult
    {
        Running,
        Success,
        Failure
    }

    /// <summary>Init or tick handler of one action, bound to an agent's method.</summary>
    public delegate BehaveResult TickForward(Tree sender);

    /// <summary>Reset handler of one action, bound to an agent's method.</summary>
    public delegate void ResetForward(Tree sender);

    public delegate object GetForward(Tree sender);

    public delegate void SetForward(Tree sender, object value);

    /// <summary>
    /// What a tree ticks: an action with no forward and no blueprint method falls back to these.
    /// </summary>
    public interface IAgent
    {
        BehaveResult Tick(Tree sender);
        void Reset(Tree sender);
    }

    public interface ICollection
    {
        int Type { get; }
    }

    public interface IDebugCollection
    {
    }

    public static class Core
    {
        /// <summary>
        /// Every tree constructor calls this; the runtime keeps no global state, so there is
        /// nothing to set up.
        /// </summary>
        public static void Init()
        {
        }
    }

    public static class Resources
    {
        /// <summary>The game time a tick is stamped with.</summary>
        public static float Time
        {
            get { return UnityEngine.Time.time; }
        }

        /// <summary>Logs to the engine's error log; the message is formatted only when args are given.</summary>
        public static void LogError(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>Removes from d every handler bound to target; d becomes null when none is left.</summary>
        public static void ClearDelegate<T>(ref T d, object target) where T : class
        {
            var del = d as Delegate;
            if (del == null)
            {
                return;
            }
            foreach (var handler in del.GetInvocationList())
            {
                if (handler.Target == target)
                {
                    del = Delegate.Remove(del, handler);
                }
            }
            d = del as T;
        }

        /// <summary>The bytes of the named resource embedded in assembly, or null when it has none.</summary>
        public static byte[] GetByteResource(string name, Assembly assembly)
        {
            using (var stream = assembly.GetManifestResourceStream(name))
            {
                if (stream == null)
                {
                    return null;
                }
                var bytes = new MemoryStream();
                stream.CopyTo(bytes);
                return bytes.ToArray();
            }
        }
    }
}
