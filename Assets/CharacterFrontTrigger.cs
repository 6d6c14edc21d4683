/*
 * Keeps the set of colliders inside this trigger and sends them interaction messages on request.
 * GetFirstRigidBodyCollider picks the first one that has a Rigidbody.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterFrontTrigger : MonoBehaviour
{
    /// <summary>
    /// Contains checks keep each collider in the list at most once.
    /// </summary>
    private readonly List<Collider> _interactingColliders = new List<Collider>();

    private void OnTriggerEnter(Collider other)
    {
        if (!_interactingColliders.Contains(other))
        {
            _interactingColliders.Add(other);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (_interactingColliders.Contains(other))
        {
            _interactingColliders.Remove(other);
        }
    }

    public void StartInteraction()
    {
        // Drops destroyed or inactive colliders first, so messages go only to live, active
        // objects.
        _interactingColliders.RemoveAll(c => c == null || !c.gameObject.activeInHierarchy);
        foreach (Collider collider in _interactingColliders)
        {
            collider.SendMessage("ActiveInteract", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void EndInteraction()
    {
        foreach (Collider collider in _interactingColliders)
        {
            collider.SendMessage("StopActiveInteract", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Checks in entry order and returns null when no tracked collider has a Rigidbody.
    /// </summary>
    public Collider GetFirstRigidBodyCollider()
    {
        foreach (Collider collider in _interactingColliders)
        {
            if (collider.GetComponent<Rigidbody>() != null)
            {
                return collider;
            }
        }
        return null;
    }
}
