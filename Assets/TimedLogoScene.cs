/*
 * Waits Time seconds (7 by default) and shows LoadingObject if one is set. It then yields one
 * frame so the object can render before the scene at build index SceneToLoad loads asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TimedLogoScene : MonoBehaviour
{
	public int SceneToLoad;
	public float Time = 7;
	public GameObject LoadingObject;

	public void Start ()
	{
		StartCoroutine( SceneChangeTimer() );
	}

	private IEnumerator SceneChangeTimer()
	{
		yield return new WaitForSeconds(Time);

		Debug.Log( "SCENE CHANGE" );
		if ( LoadingObject != null )
		{
			LoadingObject.SetActive(true);
		}
		yield return null;

		AsyncOperation async = SceneManager.LoadSceneAsync( SceneToLoad );
		yield return async;

		Debug.Log ("Loaded Base scene.");
	}

}
