/*
 * Keeps one of four cameras active: cam1 at start, then whichever one the number keys 1 to 4
 * select. Each branch also deactivates the other three, so if several keys are pressed in one
 * frame, the last key checked wins.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx; 

public class IntroCameraSelector : MonoBehaviour
{
	public Camera cam1;
	public Camera cam2;
	public Camera cam3;
	public Camera cam4;
	
	
	private void Start()
	{
		toggle(cam1, true );
		toggle(cam2, false );
		toggle(cam3, false );
		toggle(cam4, false );
	}
	
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Alpha1)) {
			toggle(cam1, true );
			toggle(cam2, false );
			toggle(cam3, false );
			toggle(cam4, false );
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)) {
			toggle(cam1, false );
			toggle(cam2, true );
			toggle(cam3, false );
			toggle(cam4, false );	
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)) {
			toggle(cam1, false );
			toggle(cam2, false );
			toggle(cam3, true );
			toggle(cam4, false );
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)) {
			toggle(cam1, false );
			toggle(cam2, false );
			toggle(cam3, false );
			toggle(cam4, true );			
		}
	}
	
	private void toggle( Camera cam, bool onoff)
	{
		// Switches the whole GameObject, so other components on it turn on or off with the camera.
		cam.gameObject.SetActive( onoff );
	}
	

}
