/*
 * Draws a direction gizmo at this object's position along its forward axis, only while it is
 * selected.
 */
using UnityEngine;

internal class DebugArrowView : MonoBehaviour {
    //---Inspector---//
    public Color Color = Color.red;

    //-------------------------------------------------//
    // Methods
    //-------------------------------------------------//
    void OnDrawGizmosSelected()
    {
        DrawArrow.ForGizmo(this.transform.position, this.transform.forward, this.Color, 0.25f, 20f);
    }
}
