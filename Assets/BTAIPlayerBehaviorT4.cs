/*
 * Runs a two-step sequence that first ticks the CheckStateThrow action and then the ReleaseWeapon
 * action, returning Running until both have succeeded. Tick sets the active agent and data, runs
 * the sequence in Tick2 and clears them again. Tick2 picks a leaf (Tick0 or Tick1) by idx2, and
 * each leaf calls sender.TickAgent, which uses a registered forward delegate, else the blueprint
 * agent's typed method, else the generic agent. A Reset requested during a tick is held in
 * ResetRequest and runs once the tick ends. The init and rst flags make a leaf pass init=true only
 * on its first tick after finishing, and keep resets from reaching components that have not run.
 */
using System;
using System.Collections.Generic;
using Behave.Runtime;
using Debugger = Behave.Debugger;

public class BTAIPlayerBehaviorT4 : Tree {
	
	#region Tree Members

	/// <summary>
	/// Registers with the debugger before Init(agent) and sets m_DidRegisterDebug, which
	/// SetActiveComponent checks before sending debugger updates; reflectAgent true then binds
	/// forwards from the agent by reflection.
	/// </summary>
	internal BTAIPlayerBehaviorT4 (IAgent agent, ICollection collection, bool reflectAgent) : base ()
	{
		m_Plugged = true;

		init0 = true;
		init1 = true;
		Core.Init ();

		ActiveCollection = collection;
		
		ActiveContext = (int)BLAIPlayerBehavior.ContextType.Unknown;
		LastTickedAction = (int)BLAIPlayerBehavior.ActionType.Unknown;
		LastTicked = (int)BLAIPlayerBehavior.ActionType.Unknown;
		ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		LastTickedDecorator = (int)BLAIPlayerBehavior.DecoratorType.Unknown;
		ActiveComponent = -1;
		TickInit = false;
		TickActive = false;
		Debugger.Debugging.Register (this, agent);
		m_DidRegisterDebug = true;
		Init (agent);

		if (reflectAgent)
		{
			ReflectForwards(agent);
		}
	}

	internal BTAIPlayerBehaviorT4 (IAgent agent, ICollection collection) : this (agent, collection, true)
	{
	}

	/// <summary>
	/// Skips reflection; with no forwards set, TickAgent and ResetAgent still reach the blueprint's
	/// typed Init/Tick/Reset methods through the type check.
	/// </summary>
	internal BTAIPlayerBehaviorT4 (BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection) : this (agent, collection, false)
	{
	}

	private bool m_Plugged = true;

	bool init0 = true;
	bool init1 = true;

	/// <summary>
	/// Does not register with the debugger, so m_DidRegisterDebug stays false and
	/// SetActiveComponent sends no Debugging.Update calls.
	/// </summary>
	internal BTAIPlayerBehaviorT4 () : base ()
	{
		Core.Init ();
	}
	/// <summary>
	/// The two action IDs this tree drives, in the order the sequence runs them.
	/// </summary>
	private static readonly int[] sa = new int[2] { (int)BLAIPlayerBehavior.ActionType.CheckStateThrow, (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon, };
	public override Type LibraryActions { get { return typeof(BLAIPlayerBehavior.ActionType); } }
	public override int[] SupportedActions { get { return sa; } }

	
	public override float Frequency { get { return 1f; } }

public override string
Name { get { return "Character/Player/Attack/ThrowWeapon"; } }
	public override string ToString() { return Name; }

	public override int DataSize { get { return 52; } }

	// Destructor
	~BTAIPlayerBehaviorT4 ()
	{
		Debugger.Debugging.Unregister (this);
	}

	public override bool DebugAvailable { get { return true; } }
	public override byte[] AssetData { get { return BLAIPlayerBehavior.TreeAssetData(4, this); } }
	public override bool Plugged// is the tree pluged in to the interpreter sequence
	{
		get { return m_Plugged; } 
		set {  m_Plugged = value; }
	}
	/// <summary>
	/// Records which component (0 or 1 for the leaves, 2 for the sequence) is executing, for the
	/// debugger.
	/// </summary>
	private void SetActiveComponent(int id)
	{
		ActiveComponent = id;

		ActiveReferenceTree = null;

		if (ActiveReferenceTree != null && ActiveReferenceTree.ID == 0)
			Debugger.Debugging.RegisterReferenceTree(ActiveReferenceTree);

		if (m_DidRegisterDebug)
			Debugger.Debugging.Update(this);
	}

	private bool m_DidRegisterDebug = false;
	/// <summary>
	/// ActiveAgent and ActiveData are only valid while Tick2 runs; TickActive stays true for that
	/// span so a nested Reset is deferred, and a pending ResetRequest then runs with the same agent
	/// and data.
	/// </summary>
	public override BehaveResult Tick (IAgent agent, Tree sender, object data)
	{
		TickActive = true;
		ActiveAgent = agent;
		ActiveData = data;
		LastTickTime = Resources.Time;
		BehaveResult result = Tick2(sender);
		ActiveData = null;
		ActiveAgent = null;
		TickActive = false;
		if (ResetRequest)
			Reset(agent, sender, data);
		return result;
	}
	/// <summary>
	/// A reset arriving mid-tick is only flagged here; Tick performs it after Tick2 returns, so
	/// leaf state is not cleared under the running sequence.
	/// </summary>
	public override void Reset (IAgent agent, Tree sender, object data)
	{
		if (TickActive)
		{
			ResetRequest = true;
			return;
		}
		ResetRequest = false;
		ActiveAgent = agent;
		ActiveData = data;
		Reset2(sender);
		ActiveData = null;
		ActiveAgent = null;
		LastTickedAction = (int)BLAIPlayerBehavior.ActionType.Unknown;
		LastTicked = (int)BLAIPlayerBehavior.ActionType.Unknown;
		LastTickedDecorator = (int)BLAIPlayerBehavior.DecoratorType.Unknown;
		ActiveContext = (int)BLAIPlayerBehavior.ContextType.Unknown;
	}
	/// <summary>
	/// Dispatch order for each action is forward delegate, then the blueprint agent's method, then
	/// the generic agent. Init runs only when init is true: init Failure breaks out and is
	/// returned, while any other init result is replaced by the tick call's result.
	/// </summary>
	public override BehaveResult TickAgent (int id, bool init, Tree sender, string stringParameter, float floatParameter)
	{
		BehaveResult result = BehaveResult.Success;
		ActiveID = id;
		TickInit = init;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;

		switch((BLAIPlayerBehavior.ActionType)id)
		{
			case BLAIPlayerBehavior.ActionType.CheckStateThrow:
				if (init)
				{
					result = AIFCheckStateThrow!= null
						? AIFCheckStateThrow(sender)
						: (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint
						? ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCheckStateThrowAction(sender)
						: BehaveResult.Success);
					if (result == BehaveResult.Failure)
						break;
				}
			result = ATFCheckStateThrow != null
				? ATFCheckStateThrow(sender)
				: (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint
					? ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCheckStateThrowAction(sender)
					: sender.ActiveAgent.Tick(sender));
				break;
			case BLAIPlayerBehavior.ActionType.ReleaseWeapon:
				if (init)
				{
					result = AIFReleaseWeapon!= null
						? AIFReleaseWeapon(sender)
						: (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint
						? ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitReleaseWeaponAction(sender)
						: BehaveResult.Success);
					if (result == BehaveResult.Failure)
						break;
				}
			result = ATFReleaseWeapon != null
				? ATFReleaseWeapon(sender)
				: (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint
					? ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickReleaseWeaponAction(sender)
					: sender.ActiveAgent.Tick(sender));
				break;
			default:
				Behave.Runtime.Resources.LogError("Tree evaluation error: Invalid ID: " + id);
				result = BehaveResult.Failure;
				break;
		}
		// Per-call parameters are cleared before the override check, so they never leak into the
		// next TickAgent call.
		ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		ActiveStringParameter = String.Empty;
		ActiveFloatParameter = 0f;
		//Apply debugger result overrides
		if (BLAIPlayerBehavior.IsAction(id))
		{
			string actionName = ((BLAIPlayerBehavior.ActionType)id).ToString();
			if (Debugger.Debugging.HasOverride(sender, actionName))
				result = Debugger.Debugging.GetOverride(sender, actionName);
		}
		return result;
	}
	/// <summary>
	/// Same dispatch order as TickAgent, without an init step; an unknown ID falls through the
	/// switch and does nothing besides setting and clearing the active parameters.
	/// </summary>
	public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
	{
		ActiveID = id;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;

		switch((BLAIPlayerBehavior.ActionType)id)
		{
			case BLAIPlayerBehavior.ActionType.CheckStateThrow:
				if (ARFCheckStateThrow != null)
					ARFCheckStateThrow(sender);
				else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCheckStateThrowAction(sender);
				else
					sender.ActiveAgent.Reset(sender);
				break;
			case BLAIPlayerBehavior.ActionType.ReleaseWeapon:
				if (ARFReleaseWeapon != null)
					ARFReleaseWeapon(sender);
				else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetReleaseWeaponAction(sender);
				else
					sender.ActiveAgent.Reset(sender);
				break;
		}
		ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		ActiveStringParameter = String.Empty;
		ActiveFloatParameter = 0f;
	}

	/// <summary>
	/// Returns false and changes nothing for IDs outside the two supported actions; SetTickForward
	/// and SetResetForward follow the same rule.
	/// </summary>
	public override bool SetInitForward(int id, TickForward forward)
	{
		switch((BLAIPlayerBehavior.ActionType)id)
		{
			case BLAIPlayerBehavior.ActionType.CheckStateThrow:
				AIFCheckStateThrow = forward;
				break;
			case BLAIPlayerBehavior.ActionType.ReleaseWeapon:
				AIFReleaseWeapon = forward;
				break;
			default:
				return false;
		}
		return true;
	}
	public override bool SetTickForward(int id, TickForward forward)
	{
		switch((BLAIPlayerBehavior.ActionType)id)
		{
			case BLAIPlayerBehavior.ActionType.CheckStateThrow:
				ATFCheckStateThrow = forward;
				break;
			case BLAIPlayerBehavior.ActionType.ReleaseWeapon:
				ATFReleaseWeapon = forward;
				break;
			default:
				return false;
		}
		return true;
	}
	public override bool SetResetForward(int id, ResetForward forward)
	{
		switch((BLAIPlayerBehavior.ActionType)id)
		{
			case BLAIPlayerBehavior.ActionType.CheckStateThrow:
				ARFCheckStateThrow = forward;
				break;
			case BLAIPlayerBehavior.ActionType.ReleaseWeapon:
				ARFReleaseWeapon = forward;
				break;
			default:
				return false;
		}
		return true;
	}
	/// <summary>
	/// Each of the six forward fields is passed by ref, so Resources.ClearDelegate can replace the
	/// stored delegate for the given target.
	/// </summary>
	public override void ResetForwards(object target)
	{
		Resources.ClearDelegate(ref AIFCheckStateThrow, target);
		Resources.ClearDelegate(ref ATFCheckStateThrow, target);
		Resources.ClearDelegate(ref ARFCheckStateThrow, target);
		Resources.ClearDelegate(ref AIFReleaseWeapon, target);
		Resources.ClearDelegate(ref ATFReleaseWeapon, target);
		Resources.ClearDelegate(ref ARFReleaseWeapon, target);
	}
	/// <summary>
	/// A null target binds nothing; each call pairs an action ID with the method-name suffix looked
	/// up on the target.
	/// </summary>
	public override void ReflectForwards(object target)
	{
		if (target != null)
		{
			ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.CheckStateThrow, "CheckStateThrowAction");
			ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon, "ReleaseWeaponAction");
		}
	}
	
	/// <summary>
	/// Each action keeps three forwards: init (AIF), tick (ATF) and reset (ARF); null means fall
	/// back to the agent.
	/// </summary>
	private TickForward AIFCheckStateThrow;
	private TickForward ATFCheckStateThrow;
	private ResetForward ARFCheckStateThrow;

	private TickForward AIFReleaseWeapon;
	private TickForward ATFReleaseWeapon;
	private ResetForward ARFReleaseWeapon;
	/// <summary>
	/// Each rst flag is set when its component ticks and cleared by its reset, so resets skip
	/// components that never ran since the last reset.
	/// </summary>
	bool rst0 = false;
	bool rst1 = false;
	/// <summary>
	/// Position in the sequence: 0 runs CheckStateThrow, 1 runs ReleaseWeapon.
	/// </summary>
	private int idx2 = 0;
	bool rst2 = false;

	
	
	// $CheckStateThrowAction
	BehaveResult Tick0 (Tree sender)
	{
		rst0 = true;
		SetActiveComponent(0);
		
		// On a breakpoint the first pass unplugs sender and returns Running; on the next pass
		// sender is already unplugged, p is false, and the action ticks.
		if (Debugger.Debugging.ShouldBreak(this, 0))
		{
			bool p = sender.Plugged;
			sender.Plugged = false;
			if (p) // check to see if we were previously plugged
			{
				return BehaveResult.Running;
			}
		}
		
		BehaveResult result0 = sender.TickAgent ((int)BLAIPlayerBehavior.ActionType.CheckStateThrow, (init0), sender, string.Empty, 0f);
		sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.CheckStateThrow; sender.LastTicked = (int)BLAIPlayerBehavior.ActionType.CheckStateThrow;
		// Running leaves init0 false so the next tick continues without re-initialising; Success
		// or Failure sets it true for a fresh start.
		init0 = !(result0 == BehaveResult.Running);
		
		switch (result0)
		{
			case BehaveResult.Success: Reset0(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset0(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}
	
	void Reset0(Tree sender)
	{
		// Without this guard, resetting an action that was never ticked would still call
		// ResetAgent on it.
		if (!rst0) return;
		init0 = true;
		sender.ResetAgent ((int)BLAIPlayerBehavior.ActionType.CheckStateThrow, sender, string.Empty, 0f);
		rst0 = false;
	}


	// $ReleaseWeaponAction
	BehaveResult Tick1 (Tree sender)
	{
		rst1 = true;
		SetActiveComponent(1);
		
		if (Debugger.Debugging.ShouldBreak(this, 1))
		{
			bool p = sender.Plugged;
			sender.Plugged = false;
			if (p) // check to see if we were previously plugged
			{
				return BehaveResult.Running;
			}
		}
		
		BehaveResult result1 = sender.TickAgent ((int)BLAIPlayerBehavior.ActionType.ReleaseWeapon, (init1), sender, string.Empty, 0f);
		sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon; sender.LastTicked = (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon;
		// Same rule as init0: only a finished ReleaseWeapon re-initialises on its next tick.
		init1 = !(result1 == BehaveResult.Running);
		
		switch (result1)
		{
			case BehaveResult.Success: Reset1(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset1(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}
	
	void Reset1(Tree sender)
	{
		if (!rst1) return;
		init1 = true;
		sender.ResetAgent ((int)BLAIPlayerBehavior.ActionType.ReleaseWeapon, sender, string.Empty, 0f);
		rst1 = false;
	}

	/// <summary>
	/// Worked trace: idx2 0 and Tick0 returns Success, so idx2 becomes 1 and Running is returned;
	/// next tick, Tick1 returns Success, idx2 becomes 2, which is at least 2, so Reset2 runs and
	/// Success is returned. Any child Failure resets the whole sequence and returns Failure.
	/// </summary>
	private BehaveResult Tick2 (Tree sender)
	{
		rst2 = true;
		SetActiveComponent(2);
		
		if (Debugger.Debugging.ShouldBreak(this, 2))
		{
			bool p = sender.Plugged;
			sender.Plugged = false;
			if (p) // check to see if we were previously plugged
			{
				return BehaveResult.Running;
			}
		}
		
		BehaveResult res2;
		switch(idx2)
		{
			case 0: res2 = Tick0(sender); break;
			case 1: res2 = Tick1(sender); break;
			// An index past the last child ends the sequence as Success after resetting it.
			default: Reset2(sender); return BehaveResult.Success;
		}
		int newidx;
		switch (res2)
		{
			case BehaveResult.Success:
				newidx = idx2 = idx2 + 1;
				if (newidx >= 2) { Reset2(sender); return BehaveResult.Success; }
				break;
			case BehaveResult.Failure: Reset2(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}

	/// <summary>
	/// Sets idx2 back to 0 and resets both children; a child that never ran is skipped by its own
	/// rst check.
	/// </summary>
	void Reset2(Tree sender)
	{
		if (!rst2) return;
		idx2 = 0;
		Reset0(sender);
		Reset1(sender);
		rst2 = false;
	}
		#endregion
}
