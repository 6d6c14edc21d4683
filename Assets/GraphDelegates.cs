/*
 * Delegate type that maps a Pathfinding.Path and a current position to an array of points.
 */
using UnityEngine;

public delegate Vector3[] GetNextTargetDelegate(Pathfinding.Path p, Vector3 currentPosition);
