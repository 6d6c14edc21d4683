/*
 * Sun settings: the direction reads and writes this transform's rotation, and the colour is a
 * serialized field.
 */
using UnityEngine;

public class SunViewMB : MonoBehaviour, ISunViewRef
{
	public Color ColorRef;

	public Quaternion Direction
	{
		get { return transform.rotation; }
		set { transform.rotation = value; }
	}
	public Color Color
	{
		get { return ColorRef; }
		set { ColorRef = value; }
	}
}
