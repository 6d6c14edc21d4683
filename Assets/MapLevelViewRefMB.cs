/*
 * Splits map level input between two inspector-assigned components: action one and stick input go
 * to the map view, and navigation and the scene-loaded signal go to the game mode changer.
 */
using Swordy.Core;
using Swordy.Figments.Buttons;
using UnityEngine;

public class MapLevelViewRefMB : BaseLevelViewRefMB, IBaseLevelViewRef, IMapLevelViewRef
{
	[SerializeField]
	private MapView _mapView;

	[SerializeField]
	private GameModeChanger _gameModeChanger;

	public void HandleActionOne(float value)
	{
		_mapView.HandleActionOne(value);
	}

	public void HandleLowerAxisInput(Vector2 value)
	{
		_mapView.HandleLowerAxisInput(value);
	}

	public void HandleNavigateInput(CharacterArm side, float value)
	{
		_gameModeChanger.HandleNavigateInput(side, value);
	}

	public void HandleSceneLoaded()
	{
		_gameModeChanger.HandleSceneLoaded();
	}
}
