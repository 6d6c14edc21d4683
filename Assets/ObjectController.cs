/*
 * Passes forces to its view, skipping them when no view was given, and checks whether a GameObject
 * is the view's own.
 */
using UnityEngine;

public class ObjectController : IObjectController
{
	private readonly IObjectView _view;

	public ObjectController(IObjectView view)
	{
		_view = view;
	}

	public void AddForce(Vector3 force)
	{
		if (_view != null)
		{
			_view.AddForce(force);
		}
	}

	public bool ObjectCheck(GameObject value)
	{
		return _view.MyGameObject == value;
	}
}
