/*
 * Shows one player's tutorial bubble: it instantiates the bubble prefab under a screen-space
 * container, tints it, and can make it follow a world transform on screen. The position task, once
 * started, runs until HandleDeath or Destroy stops it. Destroy also removes the instantiated
 * object.
 */
using System;
using System.Collections;
using UnityEngine;

public class CharacterTutorialView : ICharacterTutorialView
{
	private const float DefaultFadeTime = 0.5f;
	private const float Margin = 50; 
	private const float Size = 80;
	
	private readonly Camera _camera;
	private readonly IMenuBubbleVisual _visual;
	private readonly Transform _transform;

	private Task _updatePos;
	
	public CharacterTutorialView(Camera camera, Transform screenSpaceContainer, Color color, Transform lightingOverride)
	{
		_camera = camera;
		GameObject obj = UnityEngine.Object.Instantiate(ResourceDumpMB.Instance.MenuBubblePrefab);
		_transform = obj.transform;
		_transform.parent = screenSpaceContainer;
		_visual = obj.GetComponent<MenuBubbleVisual3DMB>();
		SetColor(color);
		_visual.SetLightingAnchor(lightingOverride);
	}

	public void SetColor(Color color)
	{
		_visual.SetColor(color);
	}

	/// <summary>
	/// Uses the default half-second fade.
	/// </summary>
	public void UpdateVisible(TutorialInputType type, bool value)
	{
		UpdateVisible(type, value, DefaultFadeTime);
	}
	
	public void UpdateVisible(TutorialInputType type, bool value, float time)
	{
		if(value)
		{
			_visual.ShowInstruction(type, time);
		}
		else
		{
			_visual.HideInstruction(time);
		}
	}
	
	/// <summary>
	/// Starts following the given transform and fixes the scale at 80 and a -90 degree tilt around
	/// X.
	/// </summary>
	public void SetWorldTarget(Transform value)
	{
		_updatePos = new Task(UpdatePosition(value), true);
		_transform.localScale = Vector3.one * Size;
		_transform.localRotation = Quaternion.Euler(-90, 0, 0);
	}
	
	public void HandleDeath()
	{
		if(_updatePos != null)
		{
			_updatePos.Stop();
		}
	}
	
	public void Destroy()
	{
		if(_updatePos != null)
		{
			_updatePos.Stop();
		}
		
		if(_transform != null)
		{
			UnityEngine.Object.Destroy(_transform.gameObject);
		}
	}
	
	/// <summary>
	/// Each frame moves 13.5% of the remaining gap toward a point 90 units above the target's
	/// screen position, so about 48% of the original gap remains after 5 frames. The loop never
	/// ends on its own.
	/// </summary>
	private IEnumerator UpdatePosition(Transform value)
	{
		while(true)
		{
			Vector3 target = _camera.WorldToScreenPoint(value.position) + (Vector3.up * 90);
			Vector3 lerpedPos = Vector3.Lerp(_transform.localPosition, target, 0.135f);
			_transform.localPosition = lerpedPos;
			yield return null;
		}
	}
}
