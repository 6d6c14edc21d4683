/*
 * Moves this object each frame toward a point 10 above and 3 behind the target, covering deltaTime
 * times 2 of the gap. At 60 fps that is about 3.3% per frame, and it keeps going until stopped.
 */
using System.Collections;
using UnityEngine;

class CameraFocus : MonoBehaviour
{
	const float BaseRotateSpeed = 1;
	const float Smooth = 2;

	readonly Vector3 _offset = new Vector3(0f, 10f, -3f);

	IEnumerator FollowTarget(Transform target)
	{
		while (true)
		{
			Vector3 targetPos = target.position + _offset;

			transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * Smooth);
			yield return null;
		}
	}
}
