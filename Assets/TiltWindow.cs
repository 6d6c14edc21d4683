/*
 * Tilts this object toward the mouse. The cursor's offset from screen centre is scaled to −1..1
 * per axis, eased over time, then applied as degrees on top of the starting rotation.
 */
using UnityEngine;

public class TiltWindow : MonoBehaviour
{
	public Vector2 range = new Vector2(5f, 3f);

	private Transform mTrans;
	private Quaternion mStart;
	private Vector2 mRot = Vector2.zero;
	
	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}
	
	void Update ()
	{
		var pos = Input.mousePosition;

		var halfScreenWidth = Screen.width * .5f;
		var halfScreenHeight = Screen.height * .5f;
		
		var x = Mathf.Clamp((pos.x - halfScreenWidth) / halfScreenWidth, -1f, 1f);
		var y = Mathf.Clamp((pos.y - halfScreenHeight) / halfScreenHeight, -1f, 1f);
		
		// Moves about 8% of the way per frame at 60 fps (5/60). At the right edge x reaches 1, so
		// with range.x 5 the yaw settles at 5°.
		mRot = Vector2.Lerp(mRot, new Vector2(x, y), Time.deltaTime * 5f);

		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
	}
}
