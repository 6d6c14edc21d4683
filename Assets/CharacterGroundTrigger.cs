/*
 * Tracks the solid colliders that currently overlap this trigger volume. On every enter and exit
 * it sets the character model's IsGrounded to whether that set is non-empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterGroundTrigger : MonoBehaviour
{
    private const int ColliderIgnoreThreshold = 0;
    public CharacterViewRef Ref;

    private readonly List<Collider> _interactingColliders = new List<Collider>();

    public void OnTriggerEnter(Collider other)
    {
        // Other triggers are ignored so that sensor volumes never count as ground.
        if (other.isTrigger)
        {
            return;
        }

        // The Contains check keeps each collider in the list at most once, so a single exit clears
        // it.
        if (!_interactingColliders.Contains(other))
        {
            _interactingColliders.Add(other);
        }
        CheckIsGrounded();
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.isTrigger)
        {
            return;
        }

        if (_interactingColliders.Contains(other))
        {
            _interactingColliders.Remove(other);
        }

        CheckIsGrounded();
    }

    private void CheckIsGrounded()
    {
        var grounded = _interactingColliders.Count > ColliderIgnoreThreshold;
        if (Ref.Model.IsGrounded != grounded)
        {
            Ref.Model.IsGrounded = grounded;
        }
    }
}
