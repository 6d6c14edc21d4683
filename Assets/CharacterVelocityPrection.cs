/*
 * Keeps a child marker that eases toward where the rigidbody would be after one second at its
 * current velocity. It covers 2% of the remaining distance each frame. Subclasses may change the
 * marker name and the target.
 */
using UnityEngine;

internal class CharacterVelocityPrection : MonoBehaviour
{
    public Transform Transform { get; private set; }
    private const float Multiplier = 1f;
    private Rigidbody _rigidbody;

    public void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        Transform = new GameObject(MarkerName).transform;
        Transform.parent = transform;
    }

    public void Update()
    {
        var targetPosition = TargetPosition();
        Transform.position = Vector3.Lerp(Transform.position, targetPosition, 0.02f);
    }

    protected virtual string MarkerName
    {
        get { return "CharacterVelocityPredict"; }
    }

    protected virtual Vector3 TargetPosition()
    {
        // A Multiplier of 1 projects one second of travel; a velocity of (5,0,0) puts the target 5
        // units ahead.
        return _rigidbody.position + (_rigidbody.velocity * Multiplier);
    }
}
