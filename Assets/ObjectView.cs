/*
 * Caches a GameObject's transform, Rigidbody and ColliderManager once for subclasses and pushes
 * forces to that Rigidbody.
 */
using UniRx;
using UnityEngine;

public class ObjectView : IObjectView
{
    protected ObjectView(GameObject go)
    {
        MyGameObject = go;
        MyTransform = MyGameObject.transform;
        MyRigidbody = MyGameObject.GetComponent<Rigidbody>();
		MyCollider = MyGameObject.GetComponent<ColliderManager>();
	}

    public GameObject MyGameObject
    {
        get;
		protected set;
    }

    public Transform MyTransform
    {
        get;
		protected set;
    }

	public Rigidbody MyRigidbody
    {
        get;
		protected set;
    }

	public ColliderManager MyCollider
	{
		get;
		protected set;
	}

	/// <summary>
	/// Uses the default force mode. If the object has no Rigidbody, MyRigidbody is null and this
	/// call throws.
	/// </summary>
	public void AddForce(Vector3 force)
    {
        MyRigidbody.AddForce(force);
    }
}
