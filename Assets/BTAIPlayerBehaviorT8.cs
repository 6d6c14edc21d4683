/*
 * Runs a two-step sequence: the CheckChaseState action, then the RandomizeTargetMovePosition
 * action with the public float c0p0 as its parameter. Tick enters through Tick1, which stores in
 * idx1 which child is due, so at most one child succeeds per tick. Tick2 and Tick0 are the leaves,
 * and each resets its action as soon as it finishes. TickAgent and ResetAgent send each action to
 * a forward delegate, then the blueprint agent's own method, then the generic agent. A Reset
 * requested during a tick waits until the tick returns, and a full Reset also restores c0p0 to
 * 3.5.
 */
using System.Collections;
using System.Collections.Generic;
using Behave.Runtime;

public class BTAIPlayerBehaviorT8 : Behave.Runtime.Tree
{
	private bool m_Plugged = true;
	/// <summary>
	/// Float parameter for RandomizeTargetMovePosition, used for both its tick and its reset.
	/// Because it is public it can be changed between ticks, but Reset sets it back to 3.5.
	/// </summary>
	public float c0p0 = 3.5E+00f;
	public override System.Type LibraryActions
	{
		get { return typeof(BLAIPlayerBehavior.ActionType); }
	}

	private static int[] sa = {27,49};
	public override int[] SupportedActions
	{
		get { return sa; }
	}

	/// <summary>
	/// Set only by the three-argument constructor; while false, SetActiveComponent does not call
	/// Debugging.Update.
	/// </summary>
	private bool m_DidRegisterDebug;
	

	public override float Frequency
	{
		get { return 1f;}
	}
	
	public override string Name
	{
		get { return "Character/Player/Destination/ChasePlayer"; }
	}
	
	public override string ToString()
	{
		return Name;
	}

	public override int DataSize
	{
		get { return 0x34;}
	}

	/// <summary>
	/// Registers with the debugger before Init(agent) and optionally reflects the agent's methods
	/// into the forward delegates. Ids start as Unknown and ActiveComponent at -1, a value none of
	/// the nodes 0 to 2 uses.
	/// </summary>
	internal BTAIPlayerBehaviorT8(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection, bool reflectAgent)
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
	/// Generic agents are reflected, so their action methods can be reached through the forward
	/// delegates.
	/// </summary>
	internal BTAIPlayerBehaviorT8(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection)
		: this(agent, collection, true)
	{
	}

	/// <summary>
	/// Reflection is skipped for blueprint agents because TickAgent calls their CheckChaseState and
	/// RandomizeTargetMovePosition methods directly.
	/// </summary>
	internal BTAIPlayerBehaviorT8(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, Behave.Runtime.ICollection collection)
		: this(agent, collection, false)
	{
	}

	/// <summary>
	/// Only starts the runtime core; the tree is not registered with the debugger and Init(agent)
	/// is not called.
	/// </summary>
	internal BTAIPlayerBehaviorT8()
	{
          Behave.Runtime.Core.Init();
	}

	~BTAIPlayerBehaviorT8()
	{
		Behave.Debugger.Debugging.Unregister(this);
	}

	public override bool DebugAvailable
	{
		get { return true; }
	}

	public override byte[] AssetData
	{
		get { return BLAIPlayerBehavior.TreeAssetData(8, this); }
	}

	public override bool Plugged
	{
		get { return this.m_Plugged; }
		set { this.m_Plugged = value; }
	}

	/// <summary>
	/// Stores the node id being evaluated and, if registered, notifies the debugger so it can
	/// follow the active node.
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
	/// Agent and data are set only while Tick1 runs. TickActive is cleared before a pending reset
	/// is honoured, otherwise Reset would just set ResetRequest again.
	/// </summary>
	public override Behave.Runtime.BehaveResult Tick(Behave.Runtime.IAgent agent, Behave.Runtime.Tree sender, object data)
	{
		this.TickActive = true;
		this.ActiveAgent = agent;
		this.ActiveData = data;
		this.LastTickTime = Behave.Runtime.Resources.Time;

		var result = this.Tick1(sender);

		this.ActiveData = null;
		this.ActiveAgent = null;
		this.TickActive = false;

		if(this.ResetRequest)
			this.Reset(agent, sender, data);

		return result;
	}

	/// <summary>
	/// Deferred while a tick is running; Tick calls Reset again once evaluation ends.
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

		// Reset1 rewinds idx1 to the first child and resets both leaves if they ran.
		this.Reset1(sender);

		this.ActiveData = null;
		this.ActiveAgent = null;

        this.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.Unknown;
        this.LastTicked = (int)BLAIPlayerBehavior.ActionType.Unknown;
        this.LastTickedDecorator = (int)BLAIPlayerBehavior.DecoratorType.Unknown;

		this.ActiveContext = (int)BLAIPlayerBehavior.ContextType.Unknown;
// Any outside change to c0p0 lasts only until the next full reset.
c0p0 = 3.5E+00f;
	}
	#endregion

	/// <summary>
	/// For each id, the init step (when init is true) and then the tick step each try the forward
	/// delegate first and the blueprint agent's method second; the tick step falls back to the
	/// agent's generic Tick. A Failure from init is returned without ticking. With no init handler,
	/// the result stays Success and the tick still runs.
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
		case (int)BLAIPlayerBehavior.ActionType.CheckChaseState:
			if(init)
			{
				if(this.AIFCheckChaseState != null) result = this.AIFCheckChaseState(sender);
				else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).InitCheckChaseStateAction(sender);
				if(result == Behave.Runtime.BehaveResult.Failure)
					break;
			}
			if(this.ATFCheckChaseState != null) result = this.ATFCheckChaseState(sender);
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).TickCheckChaseStateAction(sender);
			else result = sender.ActiveAgent.Tick(sender);
		break;
		case (int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition:
			if(init)
			{
				if(this.AIFRandomizeTargetMovePosition != null) result = this.AIFRandomizeTargetMovePosition(sender);
				else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).InitRandomizeTargetMovePositionAction(sender);
				if(result == Behave.Runtime.BehaveResult.Failure)
					break;
			}
			if(this.ATFRandomizeTargetMovePosition != null) result = this.ATFRandomizeTargetMovePosition(sender);
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).TickRandomizeTargetMovePositionAction(sender);
			else result = sender.ActiveAgent.Tick(sender);
		break;

		// Ids outside the two actions this tree uses are logged and fail.
		default:
			Behave.Runtime.Resources.LogError("Tree evaluation error: Invalid ID: " + id);
			result = Behave.Runtime.BehaveResult.Failure;
		break;
		}

		// Active id and parameters are cleared so handlers only see them during their own call.
		this.ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		this.ActiveStringParameter = string.Empty;
		this.ActiveFloatParameter = 0;
	
		// A debugger override stored under the action's name replaces the handler's result.
		if(BLAIPlayerBehavior.IsAction(id))
		{
			var action = ((BLAIPlayerBehavior.ActionType)id).ToString();
			if(Behave.Debugger.Debugging.HasOverride(sender, action))
				result = Behave.Debugger.Debugging.GetOverride(sender, action);
		}

		return result;
	}

	/// <summary>
	/// Same dispatch order as TickAgent, without an init step; unknown ids fall through with no
	/// effect.
	/// </summary>
	public override void ResetAgent(int id, Behave.Runtime.Tree sender, string stringParameter, float floatParameter)
	{
		this.ActiveID = id;
		this.ActiveStringParameter = stringParameter;
		this.ActiveFloatParameter = floatParameter;

		switch (id)
		{
		case (int)BLAIPlayerBehavior.ActionType.CheckChaseState:
			if(this.ARFCheckChaseState != null) this.ARFCheckChaseState(sender);
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).ResetCheckChaseStateAction(sender);
			else sender.ActiveAgent.Reset(sender);
		break;
		case (int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition:
			if(this.ARFRandomizeTargetMovePosition != null) this.ARFRandomizeTargetMovePosition(sender);
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).ResetRandomizeTargetMovePositionAction(sender);
			else sender.ActiveAgent.Reset(sender);
		break;
		}
	
		this.ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		this.ActiveStringParameter = string.Empty;
		this.ActiveFloatParameter = 0;
	}

	/// <summary>
	/// Returns true only for the two actions this tree uses; the tick and reset setters follow the
	/// same rule.
	/// </summary>
	public override bool SetInitForward(int id, Behave.Runtime.TickForward forward)
	{
		switch(id)
		{
		case (int)BLAIPlayerBehavior.ActionType.CheckChaseState:
			this.AIFCheckChaseState = forward;
		break;
		case (int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition:
			this.AIFRandomizeTargetMovePosition = forward;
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
		case (int)BLAIPlayerBehavior.ActionType.CheckChaseState:
			this.ATFCheckChaseState = forward;
		break;
		case (int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition:
			this.ATFRandomizeTargetMovePosition = forward;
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
		case (int)BLAIPlayerBehavior.ActionType.CheckChaseState:
			this.ARFCheckChaseState = forward;
		break;
		case (int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition:
			this.ARFRandomizeTargetMovePosition = forward;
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
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.TickForward>(ref this.AIFCheckChaseState, target);
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.TickForward>(ref this.ATFCheckChaseState, target);
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.ResetForward>(ref this.ARFCheckChaseState, target);
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.TickForward>(ref this.AIFRandomizeTargetMovePosition, target);
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.TickForward>(ref this.ATFRandomizeTargetMovePosition, target);
		Behave.Runtime.Resources.ClearDelegate<Behave.Runtime.ResetForward>(ref this.ARFRandomizeTargetMovePosition, target);
	}
	/// <summary>
	/// Does nothing for a null target; otherwise each action id is given the name shared by its
	/// blueprint methods, such as CheckChaseStateAction.
	/// </summary>
	public override void ReflectForwards(object target)
	{
		if(target == null) return;

		this.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.CheckChaseState, "CheckChaseStateAction");
		this.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition, "RandomizeTargetMovePositionAction");
	}
	

    /// <summary>
    /// True whenever the next RandomizeTargetMovePosition call must run the init step; it is false
    /// only while the action is Running.
    /// </summary>
    private bool init0 = true;
    Behave.Runtime.TickForward AIFCheckChaseState = null;
    Behave.Runtime.TickForward ATFCheckChaseState = null;
    Behave.Runtime.ResetForward ARFCheckChaseState = null;
    Behave.Runtime.TickForward AIFRandomizeTargetMovePosition = null;
    Behave.Runtime.TickForward ATFRandomizeTargetMovePosition = null;
    Behave.Runtime.ResetForward ARFRandomizeTargetMovePosition = null;
    /// <summary>
    /// Marks that Tick0 ran since its last reset, so Reset0 skips an action that never started.
    /// </summary>
    private bool rst0 = false;
	/// <summary>
	/// Leaf node for RandomizeTargetMovePosition with c0p0 as its float parameter. A finished
	/// result resets the action and is passed up; Running is passed up with init0 left false.
	/// </summary>
	private Behave.Runtime.BehaveResult Tick0(Behave.Runtime.Tree sender)
	{
		this.rst0 = true;
		this.SetActiveComponent(0);
		{
			// The first break hit unplugs the sender and returns Running. While it stays
			// unplugged, the node runs normally.
			if(Behave.Debugger.Debugging.ShouldBreak(this, 0))
			{
				var p = sender.Plugged; sender.Plugged = false;
				if(p) return BehaveResult.Running;
			}
		}
		var result = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition, this.init0, sender, string.Empty, this.c0p0);
		sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition;
		sender.LastTicked = (int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition;
		this.init0 = result != Behave.Runtime.BehaveResult.Running;
		switch(result)
		{
		case Behave.Runtime.BehaveResult.Success: this.Reset0(sender); return Behave.Runtime.BehaveResult.Success;
		case Behave.Runtime.BehaveResult.Failure: this.Reset0(sender); return Behave.Runtime.BehaveResult.Failure;
		default: return Behave.Runtime.BehaveResult.Running;
		}
	}

	/// <summary>
	/// Restores init0 and resets the action with the current c0p0, the same value Tick0 passes.
	/// </summary>
	private void Reset0(Behave.Runtime.Tree sender)
	{
		if (!this.rst0) return;
		this.init0 = true;
		sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition, sender, string.Empty, this.c0p0);
		this.rst0 = false;
	}
    private bool rst1 = false;
    /// <summary>
    /// Index of the child Tick1 runs next: 0 for CheckChaseState, 1 for
    /// RandomizeTargetMovePosition.
    /// </summary>
    private int idx1 = 0;

	/// <summary>
	/// Sequence that runs one child per call. Example: first tick, CheckChaseState succeeds, so
	/// idx1 becomes 1 and Running is returned. Second tick, RandomizeTargetMovePosition succeeds,
	/// so idx1 reaches 2, Reset1 sets it back to 0, and Success is returned. Any child Failure
	/// resets the sequence and fails.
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
		
		Behave.Runtime.BehaveResult result;
		switch(this.idx1)
		{
		case 0: result = this.Tick2(sender); break;
		case 1: result = this.Tick0(sender); break;
		// If idx1 is 2 or more, the sequence is reset and reports Success without running a child.
		default: 
		this.Reset1(sender); return Behave.Runtime.BehaveResult.Success;
		}
		
		switch(result)
		{
		// After a success that is not the last one, Running is returned even though the next child
		// could run; it runs on the following tick.
		case Behave.Runtime.BehaveResult.Success:
			if(++this.idx1 >= 2) { this.Reset1(sender); return Behave.Runtime.BehaveResult.Success; }
			return Behave.Runtime.BehaveResult.Running;
		case Behave.Runtime.BehaveResult.Failure: this.Reset1(sender); return Behave.Runtime.BehaveResult.Failure;
		default: return Behave.Runtime.BehaveResult.Running;
		}
	}

	/// <summary>
	/// Puts idx1 back to the first child and resets both leaves, CheckChaseState first.
	/// </summary>
	private void Reset1(Behave.Runtime.Tree sender)
	{
		if (!this.rst1) return;
		this.idx1 = 0;
		this.Reset2(sender);
		this.Reset0(sender);
		this.rst1 = false;
	}
    /// <summary>
    /// init2 and rst2 play the same roles for CheckChaseState as init0 and rst0 do for Tick0.
    /// </summary>
    private bool init2 = true;
    private bool rst2 = false;
	/// <summary>
	/// Leaf node for CheckChaseState with float parameter 0; it resets itself on Success or Failure
	/// and returns Running unchanged.
	/// </summary>
	private Behave.Runtime.BehaveResult Tick2(Behave.Runtime.Tree sender)
	{
		this.rst2 = true;
		this.SetActiveComponent(2);
		{
			if(Behave.Debugger.Debugging.ShouldBreak(this, 2))
			{
				var p = sender.Plugged; sender.Plugged = false;
				if(p) return BehaveResult.Running;
			}
		}
		var result = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.CheckChaseState, this.init2, sender, string.Empty, 0f);
		sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.CheckChaseState;
		sender.LastTicked = (int)BLAIPlayerBehavior.ActionType.CheckChaseState;
		this.init2 = result != Behave.Runtime.BehaveResult.Running;
		switch(result)
		{
		case Behave.Runtime.BehaveResult.Success: this.Reset2(sender); return Behave.Runtime.BehaveResult.Success;
		case Behave.Runtime.BehaveResult.Failure: this.Reset2(sender); return Behave.Runtime.BehaveResult.Failure;
		default: return Behave.Runtime.BehaveResult.Running;
		}
	}

	/// <summary>
	/// Runs only if Tick2 ran since its last reset; it makes the next tick initialise
	/// CheckChaseState again.
	/// </summary>
	private void Reset2(Behave.Runtime.Tree sender)
	{
		if (!this.rst2) return;
		this.init2 = true;
		sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.CheckChaseState, sender, string.Empty, 0f);
		this.rst2 = false;
	}
}
