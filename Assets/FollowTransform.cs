/*
 * Each frame, moves this object toward Target's position on the chosen axes, either snapping or
 * moving a fraction of the way, then subtracts Offset.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
    public bool X;
    public bool Y;
    public bool Z;
    public Vector3 Offset;
    public Transform Target;
    public bool Smooth;
    public float Ease = .01f;

    void Update()
    {
        if (this.Target != null)
        {
            var position = this.Target.position;

            // When snapping, each unchecked axis keeps this object's current value.
            if (!this.Smooth)
            {
                if (!this.X) { position.x = this.transform.position.x; }
                if (!this.Y) { position.y = this.transform.position.y; }
                if (!this.Z) { position.z = this.transform.position.z; }
            }
            else
            {
                // Each checked axis moves an Ease fraction of the gap per frame. With Ease = 0.01
                // and a gap of 10, it moves 0.1.
                if (this.X) { position.x = Mathf.Lerp(this.transform.position.x, position.x, this.Ease); }
                if (this.Y) { position.y = Mathf.Lerp(this.transform.position.y, position.y, this.Ease); }
                if (this.Z) { position.z = Mathf.Lerp(this.transform.position.z, position.z, this.Ease); }
            }

            // The result, minus Offset, is written to localPosition.
            this.transform.localPosition = position - this.Offset;
        }
    }
}
