using UnityEngine;

/// <summary>
/// Draws arrows for editor debugging.
/// </summary>
public static class DrawArrow
{
    /// <summary>
    /// A gizmo line from pos along direction, with two head lines of headLength angled headAngle
    /// degrees back from its tip.
    /// </summary>
    public static void ForGizmo(Vector3 pos, Vector3 direction, Color color, float headLength, float headAngle)
    {
        Gizmos.color = color;
        Gizmos.DrawRay(pos, direction);

        Vector3 tip = pos + direction;
        Quaternion look = Quaternion.LookRotation(direction);
        Gizmos.DrawRay(tip, look * Quaternion.Euler(0, 180 + headAngle, 0) * Vector3.forward * headLength);
        Gizmos.DrawRay(tip, look * Quaternion.Euler(0, 180 - headAngle, 0) * Vector3.forward * headLength);
    }
}
