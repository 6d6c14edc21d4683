/*
 * Holds a reference light and sun view, and also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorSunSettingsReplicate : MonoBehaviour 
{
	public Light RefLight;
	public SunViewMB SunView;

	private Color _tempColor;
	private Quaternion _tempRotation;
}
