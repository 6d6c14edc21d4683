/*
 * Each physics step pushes the parent rigidbody at this surface's position along the surface's
 * forward axis. It adds a drag push against the body's motion and a push from the Wind vector.
 */
using UnityEngine;

public class DragSurface : ItemUseComponent {

    public Rigidbody ParentRigidbody;
    public bool DoubleSided;
    public float DragMagnitude = 1f;
    public float WindMagnitude = 1f;
    public float VelocityThreshold = 0.1f;
    public Vector3 Wind = Vector3.zero;

    public bool DebugEnabled;

    private float _dragRatio;
    private Vector3 _liftDirection;
    private float _windRatio;

    private void FixedUpdate() {
        // This compares squared speed, so the default 0.1 means drag acts only above about 0.32
        // units per second.
        if (ParentRigidbody.velocity.sqrMagnitude > this.VelocityThreshold) {
            _liftDirection = transform.forward;
            // Moving along -forward gives a positive ratio and an opposing push: velocity (0,0,-2)
            // with forward (0,0,1) gives ratio 2 and force (0,0,2) times DragMagnitude.
            _dragRatio = Vector3.Dot(-_liftDirection, ParentRigidbody.velocity);
            if (!DoubleSided) {
                _dragRatio = Mathf.Max(0f, _dragRatio);
            }


            ParentRigidbody.AddForceAtPosition(_liftDirection * _dragRatio * DragMagnitude, transform.position);

            if (DebugEnabled) {
                Debug.DrawRay(ParentRigidbody.position, ParentRigidbody.velocity, Color.red);
                Debug.DrawRay(transform.position, _liftDirection * _dragRatio * DragMagnitude, Color.cyan);
            }
        }


        if (Wind.magnitude > 0.01f) {
            _liftDirection = transform.forward;
            _windRatio = Vector3.Dot(_liftDirection, Wind);
            if (!DoubleSided) {
                // Clamp01 caps the ratio at 1, so Wind (0,0,3) along forward gives 3 times
                // WindMagnitude one-sided, but 9 double-sided.
                _windRatio = Mathf.Clamp01(_windRatio);
            }
                
            ParentRigidbody.AddForceAtPosition(_liftDirection * _windRatio * Wind.magnitude * WindMagnitude, transform.position);

            if (DebugEnabled) {
                Debug.DrawRay(ParentRigidbody.position, Wind, Color.magenta);
                Debug.DrawRay(transform.position, _liftDirection * _windRatio * Wind.magnitude * WindMagnitude, Color.green);
            }
        }
    }
}
