/*
 * Declares the scene references a level view exposes: its zone, weather and sun receivers, wind
 * view, music, and camera and results transforms. It also has calls to destroy itself or cancel
 * loading its base scene.
 */
using UnityEngine;

public interface IBaseLevelViewRef {
	ILevelZone LevelZone { get; }
	/// <summary>
	/// Grass, Ocean and Cloth share one receiver type, so the same wind change can be handed to
	/// each.
	/// </summary>
	IWindChangeReceiver Grass { get; }
	IWindChangeReceiver Ocean { get; }
	ISunChangeReceiver SunProbes { get; }
	ISunViewRef Sun { get; }
	IRainChangeReceiver Rain { get; }
	WindViewMB Wind { get; }
	IWindChangeReceiver Cloth { get; }
	Transform ResultsLocation{ get; }
	Transform OverviewCameraLocation{ get; }
	ILevelMusic Music { get; }
	void DestroySelf();
	void CancelLoadBaseScene ();
}
