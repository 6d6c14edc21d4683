/*
 * Plays an intro sequence on each left click. The camera glides between two marked positions while
 * facing a look-at point, sparks play, and the subtitle material cools from hot to a set color.
 * Update starts independent coroutines that share only animationTime. Each one lerps its own value
 * by an AnimationCurve sampled at elapsed/total time and writes once per frame.
 */
using UnityEngine;
using System.Collections;


public class DevlogIntroAnimationController : MonoBehaviour
{
	public Camera			MyCamera;
	public Transform		Logo;
	public Transform		Subtitle;
	public Transform  		cameraTarget1, cameraTarget2;
	public Transform		cameraLookAt;
	public ParticleSystem	Sparks;
	
	/// <summary>
	/// Copied from the target transforms in Start, so moving those transforms later does not change
	/// the camera path.
	/// </summary>
	private Vector3 pos1, pos2;
	private float heat;

	public AnimationCurve LinearCurve;
	public AnimationCurve EaseOutCurve;
	public AnimationCurve EaseInCurve;
	
	public Color subtitleEndColor;
	
	public float 			animationTime = 10;
	
	private void Start()
	{
		pos1 = cameraTarget1.position;
		pos2 = cameraTarget2.position;
	}

	private void Update()
	{
		
		// Re-aimed every frame, so the camera keeps facing cameraLookAt while MoveCamera changes
		// its position.
		MyCamera.transform.LookAt(cameraLookAt.transform);
		
		if ( Input.GetMouseButtonDown(0) )
		{
			Debug.Log("mouse!");
			if(Sparks != null)
			{
				Sparks.Play();
			}
			// Earlier coroutines are not stopped, so clicks during an animation run several at
			// once, each writing the camera position every frame.
			StartCoroutine(MoveCamera(pos1,pos2, EaseOutCurve, animationTime));
			if(Subtitle != null)
			{
				// The subtitle effects finish at 85% of animationTime; with the default 10 s they
				// run 8.5 s, taking temperature from 300 down to 2.
				StartCoroutine(FadeHeat(300, 2, EaseOutCurve, animationTime * 0.85f));
				// Starts from whatever color the material holds now, so a repeat click fades from
				// the already-cooled color.
				StartCoroutine(HeatColor(Subtitle.GetComponent<Renderer>().material.GetColor("_TemperatureColor"), subtitleEndColor, EaseInCurve, animationTime * 0.85f));
			}
		}
	}

	private IEnumerator MoveCamera(Vector3 pos1, Vector3 pos2, AnimationCurve ac , float time)
	{
		float timer = 0f;
		
		while( timer <= time )
		{
			// The curve is sampled on the elapsed fraction; at timer 5 of 10 it evaluates 0.5. The
			// last write happens at the final timer not beyond time.
			MyCamera.transform.position = Vector3.Lerp(pos1,pos2, ac.Evaluate(timer/time));
			timer += Time.deltaTime;
			yield return null;
		}
	}
	
	private IEnumerator FadeHeat(float hot, float cold, AnimationCurve ac , float time)
	{
		float timer = 0f;
		
		while( timer <= time )
		{
			heat = Mathf.Lerp(hot,cold, ac.Evaluate(timer/time));
			// Renderer.material returns this renderer's own material instance, so only the
			// subtitle changes.
			Subtitle.GetComponent<Renderer>().material.SetFloat("_Temperature", heat);
			timer += Time.deltaTime;
			yield return null;
		}
	}
	
	private IEnumerator HeatColor(Color hot, Color cold, AnimationCurve ac , float time)
	{
		float timer = 0f;
		
		while( timer <= time )
		{
			Color heatColor = Color.Lerp(hot,cold, ac.Evaluate(timer/time));
			Subtitle.GetComponent<Renderer>().material.SetColor("_TemperatureColor", heatColor);
			timer += Time.deltaTime;
			yield return null;
		}
	}
	

}
