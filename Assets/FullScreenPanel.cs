/*
 * Each frame, scales this object to 1.25 times the camera's pixel size and writes only when that
 * size changes. For example, 1920×1080 gives 2400×1350.
 */
using UnityEngine;

public class FullScreenPanel : MonoBehaviour
{
	public Camera Camera;

	Vector3 _prevScreenScale;
	Vector3 _screenScale;

	void Update()
	{
		_screenScale = new Vector3(Camera.pixelWidth, Camera.pixelHeight, 1);

		if (_screenScale != _prevScreenScale)
		{
			transform.localScale = _screenScale * 1.25f;
			_prevScreenScale = _screenScale;
		}
	}

}
