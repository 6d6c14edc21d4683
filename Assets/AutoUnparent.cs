/*
 * Detaches every child of this object, retrying each frame until none remain, then removes this
 * component from the object.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class AutoUnparent : MonoBehaviour
{
	void Start()
	{
		StartCoroutine(Unparent());
	}

	IEnumerator Unparent()
	{
		while(transform.childCount > 0) {
			foreach (Transform child in transform) {
				child.parent = null;
			}
			yield return null;
		}
		Destroy(this); //So meta
	}
}
