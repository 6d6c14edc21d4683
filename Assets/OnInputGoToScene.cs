/*
 * Loads SceneName on the first frame that any key or mouse button is held; _loading prevents
 * repeated loads.
 */
using UnityEngine;
using Zenject;

public class OnInputGoToScene : MonoBehaviour
{
	public string SceneName;
	
	private bool _loading;
	
	private void Update()
	{
		if(Input.anyKey && !_loading)
		{
			Debug.Log("Input! Cancel video, load level.");
			_loading = true;
			Application.LoadLevel ( SceneName );
		}
	}
}
