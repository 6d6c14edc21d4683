/*
 * A camera behaviour with tuning fields and a helper that draws a rectangle on screen. Enable and
 * Disable toggle whether the component runs.
 */
using UnityEngine;

public class CameraAveragePosition : MonoBehaviour
{
	public bool ShowDebug;
	public float MinDistance = 10;
	public float AdditionalZoomOut = 3;
	public float Smoothness = 0.01f;

	readonly LineSquareController _playerBox = new LineSquareController();

	void DrawRect(float left, float right, float front, float back)
	{
		// The world corners are projected at height 1, and the two screen points become opposite
		// corners of the box.
		Vector3 topLeft = GetComponent<Camera>().WorldToScreenPoint(new Vector3(left, 1f, back));
		Vector3 bottomRight = GetComponent<Camera>().WorldToScreenPoint(new Vector3(right, 1f, front));
		_playerBox.SetPoints(topLeft, bottomRight);
	}

	public void Enable()
	{
		enabled = true;
	}

	public void Disable()
	{
		enabled = false;
	}
}
