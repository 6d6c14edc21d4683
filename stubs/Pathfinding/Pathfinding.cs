// Stands in for the A* Pathfinding Project (navigation library): no graphs are scanned; a Seeker's
// path runs straight from start to end.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        public bool error;
    }

    public class GraphNode
    {
    }

    public class NavGraph
    {
    }

    public struct Progress
    {
    }

    /// <summary>
    /// Finds paths for its GameObject: the path is the straight line [start, end], handed back at once.
    /// </summary>
    public class Seeker : MonoBehaviour
    {
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            Path path = new Path();
            path.vectorPath.Add(start);
            path.vectorPath.Add(end);
            if (callback != null) callback(path);
            return path;
        }
    }

    /// <summary>
    /// Path modifier component; the straight path needs no smoothing.
    /// </summary>
    public class SimpleSmoothModifier : MonoBehaviour
    {
    }

    /// <summary>
    /// Path modifier component; with one straight path there is no alternative to pick.
    /// </summary>
    public class AlternativePath : MonoBehaviour
    {
    }
}

namespace Pathfinding.Serialization.JsonFx
{
    // A namespace with no type is not seen by a referencing assembly.
    internal static class NamespaceMarker { }
}

/// <summary>
/// The scene's pathfinding core; the game only names it in a delegate.
/// </summary>
public class AstarPath : MonoBehaviour
{
}
