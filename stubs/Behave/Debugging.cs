// Stands in for the Behave tree debugger (Behave.Debugger), an editor tool: no debugger window is attached,
// so no breakpoint or result override is ever set.
using System;
using System.Collections.Generic;
using System.Threading;
using Behave.Runtime;

namespace Behave.Debugger
{
    /// <summary>
    /// Keeps the registered trees by weak reference, so registering never keeps a tree alive, and
    /// may be called from a tree's finalizer.
    /// </summary>
    public static class Debugging
    {
        private static readonly List<WeakReference<Tree>> _trees = new List<WeakReference<Tree>>();
        private static int _lastID;

        public static void Register(Tree tree, IAgent agent)
        {
            Add(tree);
        }

        /// <summary>Registers a sub-tree the first time its parent runs it.</summary>
        public static void RegisterReferenceTree(Tree tree)
        {
            Add(tree);
        }

        /// <summary>Drops tree, and any tree already collected; a tree never registered is ignored.</summary>
        public static void Unregister(Tree tree)
        {
            lock (_trees)
            {
                _trees.RemoveAll(reference =>
                {
                    Tree registered;
                    return !reference.TryGetTarget(out registered) || registered == tree;
                });
            }
        }

        /// <summary>Called at every node a registered tree visits; there is no window to refresh.</summary>
        public static void Update(Tree tree)
        {
        }

        /// <summary>No breakpoints can be set, so a tree never stops at a node.</summary>
        public static bool ShouldBreak(Tree tree, int component)
        {
            return false;
        }

        /// <summary>No result overrides can be set.</summary>
        public static bool HasOverride(Tree tree, string actionName)
        {
            return false;
        }

        public static BehaveResult GetOverride(Tree tree, string actionName)
        {
            throw new InvalidOperationException("No override is set for " + actionName + ".");
        }

        private static void Add(Tree tree)
        {
            tree.ID = Interlocked.Increment(ref _lastID);
            lock (_trees)
            {
                _trees.Add(new WeakReference<Tree>(tree));
            }
        }
    }
}
