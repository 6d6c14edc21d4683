using UnityEngine;

/// <summary>
/// Unity handles shared by object views.
/// </summary>
public interface IObjectView 
{   
    // for now this will work similiar to a Unity component
    GameObject MyGameObject { get; }

    Transform MyTransform { get; }

    Rigidbody MyRigidbody { get; }

    ColliderManager MyCollider { get; }

    void AddForce(Vector3 force);
}
