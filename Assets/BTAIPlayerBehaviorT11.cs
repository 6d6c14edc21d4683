/*
 * Runs a two-step sequence for one agent: action 30 (check run-from-target state) first and, once
 * it succeeds, action 55 (run from target) within the same tick. Tick stores the agent and data on
 * the tree, runs the sequence through Tick1, then clears them and carries out any reset requested
 * meanwhile. Each action call goes through TickAgent, which uses an installed forward delegate if
 * there is one, otherwise the blueprint agent's matching method, and finally lets a debugger
 * override replace the result. The rst flags mark nodes ticked since their last reset, so resets
 * touch only nodes that ran.
 */
using System;
using Behave.Debugger;
using Behave.Runtime;

public class BTAIPlayerBehaviorT11 : Tree
{
	/// <summary>
	/// Set only by the full constructor after Debugging.Register; SetActiveComponent sends debugger
	/// updates only when it is true.
	/// </summary>
	private bool m_DidRegisterDebug;
	/// <summary>
	/// Init, tick and reset forwards for action 30 (and below for 55); while a slot is null,
	/// TickAgent and ResetAgent fall back to the agent's own methods.
	/// </summary>
	private TickForward AIFCheckRunFromTargetState;
	private TickForward ATFCheckRunFromTargetState;
	private ResetForward ARFCheckRunFromTargetState;
	private TickForward AIFRunFromTarget;
	private TickForward ATFRunFromTarget;
	private ResetForward ARFRunFromTarget;
	/// <summary>
	/// rst0 and rst2 mean the leaf for action 55 or 30 ran since its last reset; rst1 does the same
	/// for the sequence.
	/// </summary>
	private bool rst0;
	/// <summary>
	/// Sequence position: 0 ticks action 30, 1 ticks action 55, 2 or more means finished.
	/// </summary>
	private int idx1;
	private bool rst1;
	private bool rst2;

	internal BTAIPlayerBehaviorT11(IAgent agent, ICollection collection, bool reflectAgent)
	{
		m_Plugged = true;
		init0 = true;
		init2 = true;
		Behave.Runtime.Core.Init();
		base.ActiveCollection = collection;
		base.ActiveContext = 22;
		base.ActiveID = 61;
		base.LastTickedAction = 61;
		base.LastTicked = 61;
		base.LastTickedDecorator = 62;
		ActiveComponent = -1;
		// Chained assignment clears both TickInit and TickActive.
		bool tickActive = (base.TickInit = false);
		base.TickActive = tickActive;
		Debugging.Register(this, agent);
		m_DidRegisterDebug = true;
		Init(agent);
		// The blueprint overload passes false, since TickAgent already calls the blueprint's
		// methods directly when no forward is set.
		if (reflectAgent)
		{
			ReflectForwards(agent);
		}
	}

	internal BTAIPlayerBehaviorT11(IAgent agent, ICollection collection)
		: this(agent, collection, reflectAgent: true)
	{
	}

	internal BTAIPlayerBehaviorT11(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection)
		: this(agent, collection, reflectAgent: false)
	{
	}

	/// <summary>
	/// True in init0 or init2 means the next call for that leaf runs the action's init step before
	/// its tick step.
	/// </summary>
	private bool m_Plugged = true;
	private bool init0 = true;
	private bool init2 = true;



	/// <summary>
	/// Initializes only the runtime core, with no debugger registration, collection or agent.
	/// </summary>
	internal BTAIPlayerBehaviorT11()
	{
		Behave.Runtime.Core.Init();
	}

	/// <summary>
	/// Action ids this tree dispatches in TickAgent and ResetAgent.
	/// </summary>
	private static int[] sa = new int[2] { 30, 55 };

	public override System.Type LibraryActions
	{
		get
		{
			return typeof(BLAIPlayerBehavior.ActionType);
		}
	}

	public override int[] SupportedActions
	{
		get
		{
			return sa;
		}
	}

	public override float Frequency
	{
		get
		{
			return 1f;
		}
	}

	public override string Name
	{
		get
		{
			return "Character/Player/Destination/RunAway";
		}
	}

	public override string ToString()
	{
		return Name;
	}

	public override int DataSize
	{
		get
		{
			return 52;
		}
	}

	~BTAIPlayerBehaviorT11()
	{
		Debugging.Unregister(this);
	}

	public override bool DebugAvailable
	{
		get
		{
			return true;
		}
	}

	public override byte[] AssetData
	{
		get
		{
			return BLAIPlayerBehavior.TreeAssetData(11, this);
		}
	}

	public override bool Plugged
	{
		get
		{
			return m_Plugged;
		}
		set
		{
			m_Plugged = value;
		}
	}

	/// <summary>
	/// Records the node being ticked so a registered debugger can show it.
	/// </summary>
	private void SetActiveComponent(int id)
	{
		ActiveComponent = id;
		ActiveReferenceTree = null;
		if (ActiveReferenceTree != null && ActiveReferenceTree.ID == 0)
		{
			Debugging.RegisterReferenceTree(ActiveReferenceTree);
		}
		if (m_DidRegisterDebug)
		{
			Debugging.Update(this);
		}
	}

	/// <summary>
	/// TickActive stays true while Tick1 runs, so a Reset made during the tick only sets
	/// ResetRequest; the reset then runs here, after the agent and data are cleared.
	/// </summary>
	public override BehaveResult Tick(IAgent agent, Tree sender, object data)
	{
		base.TickActive = true;
		base.ActiveAgent = agent;
		base.ActiveData = data;
		base.LastTickTime = Resources.Time;
		BehaveResult result = Tick1(sender);
		base.ActiveData = null;
		base.ActiveAgent = null;
		base.TickActive = false;
		if (base.ResetRequest)
		{
			Reset(agent, sender, data);
		}
		return result;
	}

	/// <summary>
	/// The markers restored at the end are the same idle values the constructor sets.
	/// </summary>
	public override void Reset(IAgent agent, Tree sender, object data)
	{
		if (base.TickActive)
		{
			base.ResetRequest = true;
			return;
		}
		base.ResetRequest = false;
		base.ActiveAgent = agent;
		base.ActiveData = data;
		Reset1(sender);
		base.ActiveData = null;
		base.ActiveAgent = null;
		base.LastTickedAction = 61;
		base.LastTicked = 61;
		base.LastTickedDecorator = 62;
		base.ActiveContext = 22;
	}

	/// <summary>
	/// Runs the init step only when init is true. An init Failure skips the tick step. With neither
	/// a forward nor a blueprint agent, init leaves Success and the tick goes to the agent's
	/// generic Tick.
	/// </summary>
	public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter)
	{
		BehaveResult behaveResult = BehaveResult.Success;
		base.ActiveID = id;
		base.TickInit = init;
		base.ActiveStringParameter = stringParameter;
		base.ActiveFloatParameter = floatParameter;
		switch (id)
		{
		case 30:
			if (init)
			{
				if (AIFCheckRunFromTargetState != null)
				{
					behaveResult = AIFCheckRunFromTargetState(sender);
				}
				else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
				{
					behaveResult = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCheckRunFromTargetStateAction(sender);
				}
				if (behaveResult == BehaveResult.Failure)
				{
					break;
				}
			}
			if (ATFCheckRunFromTargetState != null)
			{
				behaveResult = ATFCheckRunFromTargetState(sender);
			}
			else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{
				behaveResult = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCheckRunFromTargetStateAction(sender);
			}
			else
			{
				behaveResult = sender.ActiveAgent.Tick(sender);
			}
			break;
		case 55:
			if (init)
			{
				if (AIFRunFromTarget != null)
				{
					behaveResult = AIFRunFromTarget(sender);
				}
				else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
				{
					behaveResult = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitRunFromTargetAction(sender);
				}
				if (behaveResult == BehaveResult.Failure)
				{
					break;
				}
			}
			if (ATFRunFromTarget != null)
			{
				behaveResult = ATFRunFromTarget(sender);
			}
			else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{
				behaveResult = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickRunFromTargetAction(sender);
			}
			else
			{
				behaveResult = sender.ActiveAgent.Tick(sender);
			}
			break;
		default:
			// Any id other than 30 or 55 is logged and fails.
			Resources.LogError("Tree evaluation error: Invalid ID: " + id);
			behaveResult = BehaveResult.Failure;
			break;
		}
		base.ActiveID = 61;
		base.ActiveStringParameter = string.Empty;
		base.ActiveFloatParameter = 0f;
		// A debugger override keyed by the action's enum name replaces whatever the action
		// returned.
		if (BLAIPlayerBehavior.IsAction(id))
		{
			string key = ((BLAIPlayerBehavior.ActionType)id).ToString();
			if (Debugging.HasOverride(sender, key))
			{
				behaveResult = Debugging.GetOverride(sender, key);
			}
		}
		return behaveResult;
	}

	/// <summary>
	/// Ids other than 30 and 55 are ignored, with no error logged.
	/// </summary>
	public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
	{
		base.ActiveID = id;
		base.ActiveStringParameter = stringParameter;
		base.ActiveFloatParameter = floatParameter;
		switch (id)
		{
		case 30:
			if (ARFCheckRunFromTargetState != null)
			{
				ARFCheckRunFromTargetState(sender);
			}
			else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{
				((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCheckRunFromTargetStateAction(sender);
			}
			else
			{
				sender.ActiveAgent.Reset(sender);
			}
			break;
		case 55:
			if (ARFRunFromTarget != null)
			{
				ARFRunFromTarget(sender);
			}
			else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{
				((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetRunFromTargetAction(sender);
			}
			else
			{
				sender.ActiveAgent.Reset(sender);
			}
			break;
		}
		base.ActiveID = 61;
		base.ActiveStringParameter = string.Empty;
		base.ActiveFloatParameter = 0f;
	}

	/// <summary>
	/// Returns false for ids this tree does not handle, so the caller can tell the forward was not
	/// stored.
	/// </summary>
	public override bool SetInitForward(int id, TickForward forward)
	{
		switch (id)
		{
		case 30:
			AIFCheckRunFromTargetState = forward;
			break;
		case 55:
			AIFRunFromTarget = forward;
			break;
		default:
			return false;
		}
		return true;
	}

	public override bool SetTickForward(int id, TickForward forward)
	{
		switch (id)
		{
		case 30:
			ATFCheckRunFromTargetState = forward;
			break;
		case 55:
			ATFRunFromTarget = forward;
			break;
		default:
			return false;
		}
		return true;
	}

	public override bool SetResetForward(int id, ResetForward forward)
	{
		switch (id)
		{
		case 30:
			ARFCheckRunFromTargetState = forward;
			break;
		case 55:
			ARFRunFromTarget = forward;
			break;
		default:
			return false;
		}
		return true;
	}

	/// <summary>
	/// Passes each of the six forward slots by reference to Resources.ClearDelegate along with
	/// target.
	/// </summary>
	public override void ResetForwards(object target)
	{
		Resources.ClearDelegate(ref AIFCheckRunFromTargetState, target);
		Resources.ClearDelegate(ref ATFCheckRunFromTargetState, target);
		Resources.ClearDelegate(ref ARFCheckRunFromTargetState, target);
		Resources.ClearDelegate(ref AIFRunFromTarget, target);
		Resources.ClearDelegate(ref ATFRunFromTarget, target);
		Resources.ClearDelegate(ref ARFRunFromTarget, target);
	}

	/// <summary>
	/// Hands the base class each action id with its method name stem; a null target does nothing.
	/// </summary>
	public override void ReflectForwards(object target)
	{
		if (target != null)
		{
			base.ReflectForwards(target, 30, "CheckRunFromTargetStateAction");
			base.ReflectForwards(target, 55, "RunFromTargetAction");
		}
	}

	/// <summary>
	/// Leaf for action 55 with float parameter 7. On a debugger break with a plugged sender, it
	/// unplugs and returns Running; if the sender is already unplugged, it goes on to tick the
	/// action.
	/// </summary>
	private BehaveResult Tick0(Tree sender)
	{
		rst0 = true;
		SetActiveComponent(0);
		if (Debugging.ShouldBreak(this, 0))
		{
			bool plugged = sender.Plugged;
			sender.Plugged = false;
			if (plugged)
			{
				return BehaveResult.Running;
			}
		}
		BehaveResult behaveResult = sender.TickAgent(55, init0, sender, string.Empty, 7f);
		Tree tree = sender;
		sender.LastTickedAction = 55;
		tree.LastTicked = 55;
		// init0 turns false while the action reports Running, so the next tick continues without
		// re-initializing. Success or Failure resets the leaf, which sets it back to true.
		init0 = behaveResult != BehaveResult.Running;
		switch (behaveResult)
		{
		case BehaveResult.Failure:
			Reset0(sender);
			return BehaveResult.Failure;
		case BehaveResult.Success:
			Reset0(sender);
			return BehaveResult.Success;
		default:
			return BehaveResult.Running;
		}
	}

	private void Reset0(Tree sender)
	{
		if (!rst0)
		{
			return;
		}
		init0 = true;
		sender.ResetAgent(55, sender, string.Empty, 7f);
		rst0 = false;
	}

	/// <summary>
	/// Sequence over the two leaves. Example: action 30 succeeds, idx1 becomes 1 and the recursive
	/// call ticks action 55 in the same tick. If that returns Running, idx1 stays 1 and the next
	/// tick resumes at action 55. When it then succeeds, idx1 reaches 2, the sequence resets and
	/// returns Success.
	/// </summary>
	private BehaveResult Tick1(Tree sender)
	{
		rst1 = true;
		SetActiveComponent(1);
		if (Debugging.ShouldBreak(this, 1))
		{
			bool plugged = sender.Plugged;
			sender.Plugged = false;
			if (plugged)
			{
				return BehaveResult.Running;
			}
		}
		BehaveResult behaveResult;
		switch (idx1)
		{
		case 0:
			behaveResult = Tick2(sender);
			break;
		case 1:
			behaveResult = Tick0(sender);
			break;
		// An index past the children counts as a finished sequence.
		default:
			Reset1(sender);
			return BehaveResult.Success;
		}
		switch (behaveResult)
		{
		case BehaveResult.Success:
		{
			idx1++;
			if (idx1 >= 2)
			{
				Reset1(sender);
				return BehaveResult.Success;
			}
			if (idx1 == 1)
			{
				return Tick1(sender);
			}
			return BehaveResult.Running;
		}
		case BehaveResult.Failure:
			// A failing child fails the whole sequence and resets both leaves.
			Reset1(sender);
			return BehaveResult.Failure;
		default:
			return BehaveResult.Running;
		}
	}

	/// <summary>
	/// Resets the index and both leaves. Their rst guards skip a leaf that has not run, so action
	/// 55 is not reset when only action 30 was ticked.
	/// </summary>
	private void Reset1(Tree sender)
	{
		if (!rst1)
		{
			return;
		}
		idx1 = 0;
		Reset2(sender);
		Reset0(sender);
		rst1 = false;
	}

	private BehaveResult Tick2(Tree sender)
	{
		rst2 = true;
		SetActiveComponent(2);
		if (Debugging.ShouldBreak(this, 2))
		{
			bool plugged = sender.Plugged;
			sender.Plugged = false;
			if (plugged)
			{
				return BehaveResult.Running;
			}
		}
		// Leaf for action 30 with float parameter 0, following the same init and reset rules as
		// Tick0.
		BehaveResult behaveResult = sender.TickAgent(30, init2, sender, string.Empty, 0f);
		Tree tree = sender;
		sender.LastTickedAction = 30;
		tree.LastTicked = 30;
		init2 = behaveResult != BehaveResult.Running;
		switch (behaveResult)
		{
		case BehaveResult.Failure:
			Reset2(sender);
			return BehaveResult.Failure;
		case BehaveResult.Success:
			Reset2(sender);
			return BehaveResult.Success;
		default:
			return BehaveResult.Running;
		}
	}

	private void Reset2(Tree sender)
	{
		if (!rst2)
		{
			return;
		}
		init2 = true;
		sender.ResetAgent(30, sender, string.Empty, 0f);
		rst2 = false;
	}
}
