/*
 * Creates and tracks one tutorial per player, each with its own model, view and input receiver,
 * and keeps all of them in one shared active state.
 */
using System.Collections.Generic;
using UnityEngine;

internal class CharacterTutorialManager : ICharacterTutorialManager
{
	private readonly Camera _camera;
	private readonly Transform _screenSpaceContainer;
	private readonly Transform _lightingOverride;
	
	private readonly List<IPlayerTutorial> _tutorials = new List<IPlayerTutorial>();
	private bool _active = true;
	
	public CharacterTutorialManager(Camera camera, Transform screenSpaceContainer, Transform lightingOverride)
	{
		_camera = camera;
		_screenSpaceContainer = screenSpaceContainer;
		_lightingOverride = lightingOverride;
	}

	public IPlayerTutorial Create(Color color)
	{
		PlayerTutorial tutorial = new PlayerTutorial(new CharacterTutorialModel(), new CharacterTutorialView(_camera, _screenSpaceContainer, color, _lightingOverride), new ControlsInputReceiver());
		_tutorials.Add(tutorial);
		// A new tutorial takes on the current active state, so one created after SetActive(false)
		// starts inactive.
		tutorial.SetActive(_active);
		return tutorial;
	}
	
	public void SetActive(bool value)
	{
		// Passes the value on only when it changes; repeating the same value does nothing.
		if(_active != value)
		{
			_active = value;
			
			for(int i = 0; i < _tutorials.Count; i ++)
			{
				IPlayerTutorial tut = _tutorials[i];
				tut.SetActive(value);
			}
		}
	}

	/// <summary>
	/// Destroys every tutorial and empties the list. The active state is kept for tutorials created
	/// afterwards.
	/// </summary>
	public void Reset()
	{
		for(int i = 0; i < _tutorials.Count; i ++)
		{
			_tutorials[i].DestroyImmediately();
		}
		_tutorials.Clear();
	}
}
