/*
 * Replays the logo fire effect on each left click, through a LogoContoller on the same GameObject.
 */
using UnityEngine;

internal class MouseTriggerLogoFire : MonoBehaviour
{
	private LogoContoller _logo;

	public void Awake ()
	{
		_logo = GetComponent<LogoContoller>();
	}

	public void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			_logo.TriggerFire();
		}
	}
}
