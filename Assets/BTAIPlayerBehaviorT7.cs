/*
 * Runs a two-step behaviour under the Jump context: it ticks the RollForSuccess action with a
 * float parameter of 100, and only if that succeeds it ticks the Jump action. Each evaluation
 * enters through Tick, which calls Tick2, which drives the leaves Tick0 and Tick1. Each node sets
 * an rst flag when it runs, so the matching Reset method only resets actions that actually
 * started. Action calls go through TickAgent and ResetAgent, which prefer installed forward
 * delegates, then the blueprint agent's own methods, then the generic agent. A Reset issued during
 * a Tick is deferred until that Tick returns.
 */
using System.Collections;
using System.Collections.Generic;
using Behave.Runtime;

public class BTAIPlayerBehaviorT7 : Behave.Runtime.Tree
{
	/// <summary>
	/// Backs Plugged; on a debugger break the Tick methods set sender.Plugged to false, so only the
	/// first break pauses until something sets it back to true.
	/// </summary>
	private bool m_Plugged = true;
	public override System.Type LibraryActions
	{
		get { return typeof(BLAIPlayerBehavior.ActionType); }
	}

	private static int[] sa = {46,54};
	public override int[] SupportedActions
	{
		get { return sa; }
	}

	/// <summary>
	/// Set only by the three-argument constructor; while false, SetActiveComponent skips
	/// Debugging.Update, so a tree built with the parameterless constructor never reports node
	/// changes.
	/// </summary>
	private bool m_DidRegisterDebug;
	

	public override float Frequency
	{
		get { return 1f;}
	}
	
	public override string Name
	{
		get { return "Character/Player/BasicBehavior/RandomizedJump"; }
	}
	
	public override string ToString()
	{
		return Name;
	}

	public override int DataSize
	{
		get { return 0x30;}
	}

	/// <summary>
	/// Registers the tree with the debugger before Init(agent). When reflectAgent is true it then
	/// passes the agent to ReflectForwards to fill the forward delegates by method name. All
	/// last-ticked and active ids start as Unknown, and ActiveComponent starts at -1, a value no
	/// node uses.
	/// </summary>
	internal BTAIPlayerBehaviorT7(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection, bool reflectAgent)
	{
		Behave.Runtime.Core.Init();
		this.ActiveCollection = collection;
		this.ActiveContext = (int)BLAIPlayerBehavior.ContextType.Unknown;

		this.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.Unknown;
		this.LastTicked = (int)BLAIPlayerBehavior.ActionType.Unknown;
		this.ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		this.LastTickedDecorator = (int)BLAIPlayerBehavior.DecoratorType.Unknown;

		this.ActiveComponent = -1;
		this.TickInit = false;
		this.TickActive = false;

		Behave.Debugger.Debugging.Register(this, agent);
		this.m_DidRegisterDebug = true;

		this.Init(agent);

		if(reflectAgent)
			this.ReflectForwards(agent);
	}

	/// <summary>
	/// Generic agents get reflection, so TickAgent can reach their action methods through the
	/// forward delegates.
	/// </summary>
	internal BTAIPlayerBehaviorT7(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection)
		: this(agent, collection, true)
	{
	}

	/// <summary>
	/// Blueprint agents skip reflection because TickAgent calls their Init, Tick and Reset action
	/// methods directly when no delegate is set.
	/// </summary>
	internal BTAIPlayerBehaviorT7(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, Behave.Runtime.ICollection collection)
		: this(agent, collection, false)
	{
	}

    /// <summary>
    /// init0 and init1 tell Tick0 and Tick1 whether the next TickAgent call must run the action's
    /// init step. They stay false while the action reports Running.
    /// </summary>
    private bool init0 = true;
    Behave.Runtime.TickForward AIFJump = null;
    Behave.Runtime.TickForward ATFJump = null;
    Behave.Runtime.ResetForward ARFJump = null;
    private bool init1 = true;
    Behave.Runtime.TickForward AIFRollForSuccess = null;
    Behave.Runtime.TickForward ATFRollForSuccess = null;
    Behave.Runtime.ResetForward ARFRollForSuccess = null;

	/// <summary>
	/// Only starts the runtime core; no debugger registration or Init(agent) happens here.
	/// </summary>
	internal BTAIPlayerBehaviorT7()
	{
          Behave.Runtime.Core.Init();
	}

	/// <summary>
	/// Unregisters from the debugger when the object is finalized.
	/// </summary>
	~BTAIPlayerBehaviorT7()
	{
		Behave.Debugger.Debugging.Unregister(this);
	}

	public override bool DebugAvailable
	{
		get { return true; }
	}

	public override byte[] AssetData
	{
		get { return BLAIPlayerBehavior.TreeAssetData(7, this); }
	}

	public override bool Plugged
	{
		get { return this.m_Plugged; }
		set { this.m_Plugged = value; }
	}

	/// <summary>
	/// Records which node (0, 1 or 2) is being evaluated and, if the tree registered with the
	/// debugger, pushes the change to it.
	/// </summary>
	private void SetActiveComponent(int id)
	{
		this.ActiveComponent = id;

		switch(id)
		{
			default:
				var reftree = this.ActiveReferenceTree = null;
				if(reftree != null && reftree.ID == 0)
					Behave.Debugger.Debugging.RegisterReferenceTree(reftree);
				break;
		}
		if(this.m_DidRegisterDebug)
			Behave.Debugger.Debugging.Update(this);
	}

	#region Tick
	/// <summary>
	/// Exposes agent and data to the nodes only while Tick2 runs. TickActive is cleared before
	/// honouring a reset requested mid-tick, because while it is set Reset would only defer itself
	/// again.
	/// </summary>
	public override Behave.Runtime.BehaveResult Tick(Behave.Runtime.IAgent agent, Behave.Runtime.Tree sender, object data)
	{
		this.TickActive = true;
		this.ActiveAgent = agent;
		this.ActiveData = data;
		this.LastTickTime = Behave.Runtime.Resources.Time;

		var result = this.Tick2(sender);

		this.ActiveData = null;
		this.ActiveAgent = null;
		this.TickActive = false;

		if(this.ResetRequest)
			this.Reset(agent, sender, data);

		return result;
	}

	/// <summary>
	/// While a tick is in progress only ResetRequest is set; Tick performs the real reset after
	/// evaluation, so node state is not torn down under a running node.
	/// </summary>
	public override void Reset(Behave.Runtime.IAgent agent, Behave.Runtime.Tree sender, object data)
	{
		if(this.TickActive)
		{
			this.ResetRequest = true;
			return;
		}
		this.ResetRequest = false;
		this.ActiveAgent = agent;
		this.ActiveData = data;

		// Reset2 cascades to Reset1 and Reset0, and each does work only if its node ran since its
		// last reset.
		this.Reset2(sender);

		this.ActiveData = null;
		this.ActiveAgent = null;

        this.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.Unknown;
        this.LastTicked = (int)BLAIPlayerBehavior.ActionType.Unknown;
        this.LastTickedDecorator = (int)BLAIPlayerBehavior.DecoratorType.Unknown;

		this.ActiveContext = (int)BLAIPlayerBehavior.ContextType.Unknown;
	}
	#endregion

	/// <summary>
	/// Each id is dispatched in this order: forward delegate, then the blueprint agent's method,
	/// then the agent's generic Tick. When init is true the init step runs first; a Failure from it
	/// skips the tick and is returned. If no init handler exists, the result stays Success and the
	/// tick still runs.
	/// </summary>
	public override Behave.Runtime.BehaveResult TickAgent(int id, bool init, Behave.Runtime.Tree sender, string stringParameter, float floatParameter)
	{
		var result = Behave.Runtime.BehaveResult.Success;
		this.ActiveID = id;
		this.TickInit = init;
		this.ActiveStringParameter = stringParameter;
		this.ActiveFloatParameter = floatParameter;

		switch (id)
		{
		case (int)BLAIPlayerBehavior.ActionType.Jump:
			if(init)
			{
				if(this.AIFJump != null) result = this.AIFJump(sender);
				else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).InitJumpAction(sender);
				if(result == Behave.Runtime.BehaveResult.Failure)
					break;
			}
			if(this.ATFJump != null) result = this.ATFJump(sender);
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).TickJumpAction(sender);
			else result = sender.ActiveAgent.Tick(sender);
		break;
		case (int)BLAIPlayerBehavior.ActionType.RollForSuccess:
			if(init)
			{
				if(this.AIFRollForSuccess != null) result = this.AIFRollForSuccess(sender);
				else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).InitRollForSuccessAction(sender);
				if(result == Behave.Runtime.BehaveResult.Failure)
					break;
			}
			if(this.ATFRollForSuccess != null) result = this.ATFRollForSuccess(sender);
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).TickRollForSuccessAction(sender);
			else result = sender.ActiveAgent.Tick(sender);
		break;

		default:
			// An id this tree does not use is logged and reported as Failure.
			Behave.Runtime.Resources.LogError("Tree evaluation error: Invalid ID: " + id);
			result = Behave.Runtime.BehaveResult.Failure;
		break;
		}

		// Handlers can see the active id and parameters only for the duration of this call.
		this.ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		this.ActiveStringParameter = string.Empty;
		this.ActiveFloatParameter = 0;
	
		// A debugger override registered under the action's name replaces whatever the handler
		// returned.
		if(BLAIPlayerBehavior.IsAction(id))
		{
			var action = ((BLAIPlayerBehavior.ActionType)id).ToString();
			if(Behave.Debugger.Debugging.HasOverride(sender, action))
				result = Behave.Debugger.Debugging.GetOverride(sender, action);
		}

		return result;
	}

	/// <summary>
	/// Uses the same dispatch order as TickAgent, with no init step; ids this tree does not use are
	/// ignored without logging.
	/// </summary>
	public override void ResetAgent(int id, Behave.Runtime.Tree sender, string stringParameter, float floatParameter)
	{
		this.ActiveID = id;
		this.ActiveStringParameter = stringParameter;
		this.ActiveFloatParameter = floatParameter;

		switch (id)
		{
		case (int)BLAIPlayerBehavior.ActionType.Jump:
			if(this.ARFJump != null) this.ARFJump(sender);
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).ResetJumpAction(sender);
			else sender.ActiveAgent.Reset(sender);
		break;
		case (int)BLAIPlayerBehavior.ActionType.RollForSuccess:
			if(this.ARFRollForSuccess != null) this.ARFRollForSuccess(sender);
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).ResetRollForSuccessAction(sender);
			else sender.ActiveAgent.Reset(sender);
		break;
		}
	
		this.ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		this.ActiveStringParameter = string.Empty;
		this.ActiveFloatParameter = 0;
	}

	/// <summary>
	/// Returns false for ids other than Jump and RollForSuccess, so the caller knows the delegate
	/// was not stored; the tick and reset setters below follow the same rule.
	/// </summary>
	public override bool SetInitForward(int id, Behave.Runtime.TickForward forward)
	{
		switch(id)
		{
		case (int)BLAIPlayerBehavior.ActionType.Jump:
			this.AIFJump = forward;
		break;
		case (int)BLAIPlayerBehavior.ActionType.RollForSuccess:
			this.AIFRollForSuccess = forward;
		break;
		default:
			return false;
		}
		return true;
	}
	public override bool SetTickForward(int id, Behave.Runtime.TickForward forward)
	{
		switch(id)
		{
		case (int)BLAIPlayerBehavior.ActionType.Jump:
			this.ATFJump = forward;
		break;
		case (int)BLAIPlayerBehavior.ActionType.RollForSuccess:
			this.ATFRollForSuccess = forward;
		break;
		default:
			return false;
		}
		return true;
	}
	public override bool SetResetForward(int id, Behave.Runtime.ResetForward forward)
	{
		switch(id)
		{
		case (int)BLAIPlayerBehavior.ActionType.Jump:
			this.ARFJump = forward;
		break;
		case (int)BLAIPlayerBehavior.ActionType.RollForSuccess:
			this.ARFRollForSuccess = forward;
		break;
		default:
			return false;
		}
		return true;
	}
	/// <summary>
	/// Passes all six forward delegates, together with the target, to Resources.ClearDelegate.
	/// </summary>
	public override void ResetForwards(object target)
	{
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.TickForward>(ref this.AIFJump, target);
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.TickForward>(ref this.ATFJump, target);
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.ResetForward>(ref this.ARFJump, target);
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.TickForward>(ref this.AIFRollForSuccess, target);
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.TickForward>(ref this.ATFRollForSuccess, target);
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.ResetForward>(ref this.ARFRollForSuccess, target);
	}
	/// <summary>
	/// A null target is ignored. Otherwise each action id is paired with the name its blueprint
	/// methods share, such as JumpAction in InitJumpAction, TickJumpAction and ResetJumpAction.
	/// </summary>
	public override void ReflectForwards(object target)
	{
		if(target == null) return;

		this.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.Jump, "JumpAction");
		this.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.RollForSuccess, "RollForSuccessAction");
	}
	

    /// <summary>
    /// Marks that Tick0 ran since its last reset, so Reset0 does nothing for a node that never
    /// started.
    /// </summary>
    private bool rst0 = false;
	/// <summary>
	/// Leaf node for RollForSuccess with float parameter 100. Success or Failure resets the action
	/// at once and is passed up. Running keeps init0 false, so the next call continues the action
	/// without initialising it again.
	/// </summary>
	private Behave.Runtime.BehaveResult Tick0(Behave.Runtime.Tree sender)
	{
		this.rst0 = true;
		this.SetActiveComponent(0);
		{
			// The first hit of a debugger break unplugs the sender and returns Running to pause.
			// While the sender stays unplugged, later checks fall through and the action runs.
			if(Behave.Debugger.Debugging.ShouldBreak(this, 0))
			{
				var p = sender.Plugged; sender.Plugged = false;
				if(p) return BehaveResult.Running;
			}
		}
		var result = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.RollForSuccess, this.init0, sender, string.Empty, 100f);
		sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.RollForSuccess;
		sender.LastTicked = (int)BLAIPlayerBehavior.ActionType.RollForSuccess;
		this.init0 = result != Behave.Runtime.BehaveResult.Running;
		switch(result)
		{
		case Behave.Runtime.BehaveResult.Success: this.Reset0(sender); return Behave.Runtime.BehaveResult.Success;
		case Behave.Runtime.BehaveResult.Failure: this.Reset0(sender); return Behave.Runtime.BehaveResult.Failure;
		default: return Behave.Runtime.BehaveResult.Running;
		}
	}

	/// <summary>
	/// Sets init0 back to true so a restarted node initialises the action again, then resets the
	/// action with the same parameters Tick0 used.
	/// </summary>
	private void Reset0(Behave.Runtime.Tree sender)
	{
		if (!this.rst0) return;
		this.init0 = true;
		sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.RollForSuccess, sender, string.Empty, 100f);
		this.rst0 = false;
	}
    private bool rst1 = false;
	/// <summary>
	/// Leaf node for the Jump action with float parameter 0; results are handled the same way as in
	/// Tick0.
	/// </summary>
	private Behave.Runtime.BehaveResult Tick1(Behave.Runtime.Tree sender)
	{
		this.rst1 = true;
		this.SetActiveComponent(1);
		{
			if(Behave.Debugger.Debugging.ShouldBreak(this, 1))
			{
				var p = sender.Plugged; sender.Plugged = false;
				if(p) return BehaveResult.Running;
			}
		}
		var result = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.Jump, this.init1, sender, string.Empty, 0f);
		sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.Jump;
		sender.LastTicked = (int)BLAIPlayerBehavior.ActionType.Jump;
		this.init1 = result != Behave.Runtime.BehaveResult.Running;
		switch(result)
		{
		case Behave.Runtime.BehaveResult.Success: this.Reset1(sender); return Behave.Runtime.BehaveResult.Success;
		case Behave.Runtime.BehaveResult.Failure: this.Reset1(sender); return Behave.Runtime.BehaveResult.Failure;
		default: return Behave.Runtime.BehaveResult.Running;
		}
	}

	private void Reset1(Behave.Runtime.Tree sender)
	{
		if (!this.rst1) return;
		this.init1 = true;
		sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.Jump, sender, string.Empty, 0f);
		this.rst1 = false;
	}
    private bool rst2 = false;
	/// <summary>
	/// Root sequence, which also sets the Jump context. If RollForSuccess fails, the whole subtree
	/// is reset; if it succeeds, Jump runs and its result is returned directly. No index records
	/// progress, so when Jump returns Running the next tick runs RollForSuccess again first, and
	/// Jump then continues with init1 still false.
	/// </summary>
	private Behave.Runtime.BehaveResult Tick2(Behave.Runtime.Tree sender)
	{
		this.rst2 = true;
		this.SetActiveComponent(2);
		sender.ActiveContext = (int)BLAIPlayerBehavior.ContextType.Jump;
		{
			if(Behave.Debugger.Debugging.ShouldBreak(this, 2))
			{
				var p = sender.Plugged; sender.Plugged = false;
				if(p) return BehaveResult.Running;
			}
		}
		switch(this.Tick0(sender))
		{
		case Behave.Runtime.BehaveResult.Failure: this.Reset2(sender); return Behave.Runtime.BehaveResult.Failure;
		case Behave.Runtime.BehaveResult.Running: return Behave.Runtime.BehaveResult.Running;
		case Behave.Runtime.BehaveResult.Success: default: return this.Tick1(sender);
		}
	}

	/// <summary>
	/// Resets Jump before RollForSuccess, the reverse of the order in which they tick.
	/// </summary>
	private void Reset2(Behave.Runtime.Tree sender)
	{
		if (!this.rst2) return;
		this.Reset1(sender);
		this.Reset0(sender);
		this.rst2 = false;
	}
}
