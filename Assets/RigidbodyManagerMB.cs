/*
 * Applies physics settings to a set of Rigidbodies and passes them on down a tree of child
 * managers. SetGravity and CancelVelocity first change this manager's own bodies and then call the
 * same method on each child manager. SetDrag changes only this manager's own bodies. Both arrays
 * must be assigned. A manager that appears in its own chain of children would recurse without end.
 */
using UnityEngine;

public class RigidbodyManagerMB : MonoBehaviour
{
    //-------------------------------------------------//
    // Fields
    //-------------------------------------------------//
    [Tooltip("Rigidbodies: used to alter gravity/velocity")]
    public Rigidbody[] Rigidbodies;
    [Tooltip("Rigidbodies: child rigidbodies with RigidbodyManagers")]
    public RigidbodyManagerMB[] ChildManagers;

    //-------------------------------------------------//
    // Methods
    //-------------------------------------------------//
    public void SetGravity(bool value)
    {
        for (int i = 0; i < Rigidbodies.Length; ++i)
        {
            Rigidbody rb = Rigidbodies[i];
            rb.useGravity = value;
        }

        for (int i = 0; i < ChildManagers.Length; ++i)
        {
            RigidbodyManagerMB rbManager = ChildManagers[i];
            rbManager.SetGravity(value);
        }
    }

    public void CancelVelocity()
    {
        for (int i = 0; i < Rigidbodies.Length; ++i)
        {
            Rigidbody rb = Rigidbodies[i];
            rb.velocity = Vector3.zero;
        }

        for (int i = 0; i < ChildManagers.Length; ++i)
        {
            RigidbodyManagerMB rbManager = ChildManagers[i];
            rbManager.CancelVelocity();
        }
    }

    /// <summary>
    /// Unlike the other two methods, this one does not reach ChildManagers.
    /// </summary>
    public void SetDrag(float drag, float angularDrag)
    {
        for (int i = 0; i < Rigidbodies.Length; ++i)
        {
            Rigidbody rb = Rigidbodies[i];
            rb.drag = drag;
            rb.angularDrag = angularDrag;
        }
    }
}
