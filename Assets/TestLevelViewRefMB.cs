/*
 * Holds the test arena's inspector-assigned lever view and seven colour-change triggers, and
 * exposes them read-only to TestLevel, which binds each trigger to its matching colour when the
 * scene loads.
 */
using Swordy.Assets.InGame.Figments.Weapons;
using Swordy.Core;
using Swordy.Sportsballs.Views;
using UnityEngine;
using Ball = Swordy.Sportsballs.Ball;

public class TestLevelViewRefMB : BaseLevelViewRefMB, IBaseLevelViewRef, ITestLevelViewRef
{
	/// <summary>
	/// Header groups these fields under a Test heading in the inspector.
	/// </summary>
	[SerializeField, Header("Test")]
	private UsableItemViewRefMB _leverViewRef;

	[SerializeField]
	private TriggerController _colorChangeTriggerMagenta;

	[SerializeField]
	private TriggerController _colorChangeTriggerPurple;

	[SerializeField]
	private TriggerController _colorChangeTriggerBlue;

	[SerializeField]
	private TriggerController _colorChangeTriggerGreen;

	[SerializeField]
	private TriggerController _colorChangeTriggerYellow;

	[SerializeField]
	private TriggerController _colorChangeTriggerOrange;

	[SerializeField]
	private TriggerController _colorChangeTriggerRed;

	//WEAPON TEST AREA
	public IUsableItemViewRef LeverViewRef { get { return _leverViewRef; } }

	/// <summary>
	/// The property names fix the colour: TestLevel subscribes ColorChangeTriggerMagenta with
	/// Magenta and so on, so a collider assigned to the wrong field gives the wrong colour.
	/// </summary>
	public TriggerController ColorChangeTriggerMagenta { get { return _colorChangeTriggerMagenta; } }

	public TriggerController ColorChangeTriggerPurple { get { return _colorChangeTriggerPurple; } }

	public TriggerController ColorChangeTriggerBlue { get { return _colorChangeTriggerBlue; } }

	public TriggerController ColorChangeTriggerGreen { get { return _colorChangeTriggerGreen; } }

	public TriggerController ColorChangeTriggerYellow { get { return _colorChangeTriggerYellow; } }

	public TriggerController ColorChangeTriggerOrange { get { return _colorChangeTriggerOrange; } }

	public TriggerController ColorChangeTriggerRed { get { return _colorChangeTriggerRed; } }
}
