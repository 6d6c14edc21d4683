/*
 * Shows a projected splat that snaps in and then slowly fades, using iTween to drive the
 * material's _Cutoff between 1 and Min. DoSplatter sets color, aim and position, then FadeIn runs
 * 0.3 s down to Min. On completion, FadeOut runs 30 s back to 1. Each tween step also nudges the
 * projector down by Movement.
 */
using UnityEngine;

public class LogoBloodSplatter : MonoBehaviour
{
	private const float FadeInTime 	= 0.30f;
	private const float FadeOutTime	= 30.0f;
	private const float Min			= 0.01f;
	private const float Movement	= 0.00005f;
	
	private Projector _projector;
	private Material _mat;
	
	public void DoSplatter (Color color, Transform target, Vector3 pos)
	{
		_mat.color = color;
		transform.LookAt(target);
		transform.position = pos;
		FadeIn();
	}

	private void Awake ()
	{
		_projector = gameObject.GetComponent<Projector>();
		// Copies the projector's material so that color and cutoff changes affect only this
		// projector.
		_mat = new Material(_projector.material);
		_projector.material = _mat;
	}
	
	private void Start()
	{
		UpdateCutOff(1.0f);
	}
	
	private void FadeIn ()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",1, "to",Min, "time",FadeInTime, "easetype","easeInQuad", "onupdate","UpdateCutOff", "oncomplete","FadeOut"));
	}
	
	private void FadeOut ()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",Min, "to",1, "time",FadeOutTime, "easetype","linear", "onupdate","UpdateCutOff"));
	}
	
	private void UpdateCutOff (float newValue) 
	{ 
		_projector.material.SetFloat("_Cutoff", newValue);
		Vector3 tempPos = transform.position;
		tempPos.y -= Movement;
		transform.position = tempPos;
	}
}
