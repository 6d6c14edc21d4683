/*
 * Runs a three-step behavior sequence for an AI player agent: set the target to the nearest
 * player, check the distance to that target, then circle it. Tick enters Tick3, which runs Tick0,
 * Tick1 and Tick2 in order and keeps its position in idx3, so a step that returns Running resumes
 * on the next tick. Each step calls TickAgent, which routes an action id to a registered forward
 * delegate, to the blueprint agent's own Init/Tick methods, or to the agent's generic Tick.
 * Per-step init and rst flags decide when an action's Init runs and when its Reset is sent, and
 * each step reports to the Behave debugger.
 */
using Behave.Runtime;
using Debugger = Behave.Debugger;
#pragma warning disable 162

/// <summary>
/// Tree Behavior definition: Character/Player/Path/CircleTarget
/// 
/// Auto generated code (referenced from the compiled behavior asset: BTAIPlayerBehaviorT9)
/// </summary>
public class  BTAIPlayerBehaviorT9 : Tree
{
	/// <summary>
	/// Set only by the agent-taking constructor after it registers with the debugger; the
	/// parameterless constructor leaves it false, so SetActiveComponent then skips
	/// Debugging.Update.
	/// </summary>
	bool m_DidRegisterDebug;

	/// <summary>
	/// Each action has three forward slots, filled by SetInitForward, SetTickForward and
	/// SetResetForward; a non-null slot takes precedence over the blueprint agent's methods in
	/// TickAgent and ResetAgent.
	/// </summary>
	TickForward AIFCheckDistanceToTargetLessThanOrEqualTo;
	TickForward ATFCheckDistanceToTargetLessThanOrEqualTo;
	ResetForward ARFCheckDistanceToTargetLessThanOrEqualTo;

	TickForward AIFCircleTarget;
	TickForward ATFCircleTarget;
	ResetForward ARFCircleTarget;

	TickForward AIFSetTargetToNearestPlayer;
	TickForward ATFSetTargetToNearestPlayer;
	ResetForward ARFSetTargetToNearestPlayer;


	
	/// <summary>
	/// Sets every step's init flag so the first tick of each action runs its Init handler, and sets
	/// ids to Unknown before registering with the debugger and calling Init(agent).
	/// </summary>
	internal BTAIPlayerBehaviorT9(IAgent agent, ICollection collection, bool reflectAgent)
		: base()
	{
		m_Plugged = true;
		init0 = true;
		init1 = true;
		init2 = true;
		
		Core.Init();
		
		ActiveCollection = collection;
		ActiveContext = 22;
		// Last-ticked and active ids start at Unknown, which means nothing has been ticked yet.
		LastTickedAction = LastTicked = ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		LastTickedDecorator = (int)BLAIPlayerBehavior.DecoratorType.Unknown;
		ActiveComponent = -1;
		TickInit = TickActive = false;
		
		Debugger.Debugging.Register(this, agent);
		m_DidRegisterDebug = true;

		Init(agent);
		
		// When true, forwards are bound by name from the agent through ReflectForwards; the
		// blueprint-typed constructor passes false because TickAgent already calls a blueprint
		// agent's methods directly through casts.
		if (reflectAgent)
		{
			ReflectForwards(agent);
		}
	}
	
	internal BTAIPlayerBehaviorT9(IAgent agent, ICollection collection)
		: this(agent, collection, true)
	{
	}
	
	internal BTAIPlayerBehaviorT9(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection)
		: this(agent, collection, false)
	{
	}

	bool m_Plugged = true;

	/// <summary>
	/// True means the next TickAgent call for that step passes init = true, so the action's Init
	/// handler runs before its Tick.
	/// </summary>
	bool init0 = true;
	bool init1 = true;
	bool init2 = true;

	/// <summary>
	/// Only runs Core.Init: no collection, context or debugger registration is set up, and
	/// m_DidRegisterDebug stays false.
	/// </summary>
	internal BTAIPlayerBehaviorT9()
		: base()
	{
		Core.Init();
	}
	
	static int[] sa = { 28, 36, 57 };
	
	public override System.Type LibraryActions { get { return typeof(BLAIPlayerBehavior.ActionType); } }
	public override int[] SupportedActions { get { return sa; } }
	public override float Frequency { get { return 1; } }
	public override string Name { get { return "Character/Player/Path/CircleTarget"; } }
	public override string ToString() { return Name; }
	public override int DataSize { get { return 57; } }

	/// <summary>
	/// Removes the debugger registration made by the agent-taking constructor.
	/// </summary>
	~BTAIPlayerBehaviorT9()
	{
		Behave.Debugger.Debugging.Unregister(this);
	}
	
	public override bool DebugAvailable { get { return true; } }
	public override byte[] AssetData { get { return BLAIPlayerBehavior.TreeAssetData(9, this); } }
	public override bool Plugged { get { return m_Plugged; } set { m_Plugged = value; } }
	
	/// <summary>
	/// Records which of the components 0 to 3 is running and, if this tree registered with the
	/// debugger, pushes that state to it.
	/// </summary>
	void SetActiveComponent(int id)
	{
		ActiveComponent = id;

		ActiveReferenceTree = null;
		if (ActiveReferenceTree != null && ActiveReferenceTree.ID == 0) Debugger.Debugging.RegisterReferenceTree(ActiveReferenceTree);

		if (m_DidRegisterDebug) Debugger.Debugging.Update(this);
	}
	
	/// <summary>
	/// Agent and data are visible through ActiveAgent and ActiveData only while Tick3 runs, and are
	/// cleared afterwards.
	/// </summary>
	public override BehaveResult Tick(IAgent agent, Tree sender, object data)
	{
		TickActive = true;
		ActiveAgent = agent;
		ActiveData = data;
		
		LastTickTime = Resources.Time;
		
		BehaveResult _r = Tick3(sender);
		
		ActiveData = null;
		ActiveAgent = null;
		TickActive = false;
		// A Reset called during the tick was only flagged; it is carried out here, once the tick
		// has finished.
		if (ResetRequest) Reset(agent, sender, data);
		return _r;
	}
	
	public override void Reset(IAgent agent, Tree sender, object data)
	{
		// Resetting mid-tick would clear state the running step still uses, so the request is
		// deferred until Tick ends.
		if (TickActive) { ResetRequest = true; return; }
		ResetRequest = false;
		ActiveAgent = agent;
		ActiveData = data;
		
		Reset3(sender);
		
		ActiveData = null;
		ActiveAgent = null;

		LastTickedAction = LastTicked = (int)BLAIPlayerBehavior.ActionType.Unknown;
		LastTickedDecorator = (int)BLAIPlayerBehavior.DecoratorType.Unknown;
		ActiveContext = 22;
	}
	
	/// <summary>
	/// Dispatch order for each action is forward delegate first, then the blueprint agent's method,
	/// then, for the tick only, the agent's generic Tick.
	/// </summary>
	public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter)
	{
		BehaveResult _r = BehaveResult.Success;
		ActiveID = id;
		TickInit = init;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;
		switch (id)
		{
		case (int)BLAIPlayerBehavior.ActionType.CheckDistanceToTargetLessThanOrEqualTo:
			if (init)
			{
				if (AIFCheckDistanceToTargetLessThanOrEqualTo != null) _r = AIFCheckDistanceToTargetLessThanOrEqualTo(sender);
				else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) _r = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCheckDistanceToTargetLessThanOrEqualToAction(sender);
				// A failing Init skips the Tick call, and the action reports Failure. If there is
				// no init forward and the agent is not a blueprint, _r stays Success and the tick
				// still runs.
				if (_r == BehaveResult.Failure) break;
			}
			if (ATFCheckDistanceToTargetLessThanOrEqualTo != null) _r = ATFCheckDistanceToTargetLessThanOrEqualTo(sender);
			else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) _r = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCheckDistanceToTargetLessThanOrEqualToAction(sender);
			else _r = sender.ActiveAgent.Tick(sender);
			break;
		case (int)BLAIPlayerBehavior.ActionType.CircleTarget:
			if (init)
			{
				if (AIFCircleTarget != null) _r = AIFCircleTarget(sender);
				else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) _r = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCircleTargetAction(sender);
				if (_r == BehaveResult.Failure) break;
			}
			if (ATFCircleTarget != null) _r = ATFCircleTarget(sender);
			else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) _r = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCircleTargetAction(sender);
			else _r = sender.ActiveAgent.Tick(sender);
			break;
		case (int)BLAIPlayerBehavior.ActionType.SetTargetToNearestPlayer:
			if (init)
			{
				if (AIFSetTargetToNearestPlayer != null) _r = AIFSetTargetToNearestPlayer(sender);
				else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) _r = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitSetTargetToNearestPlayerAction(sender);
				if (_r == BehaveResult.Failure) break;
			}
			if (ATFSetTargetToNearestPlayer != null) _r = ATFSetTargetToNearestPlayer(sender);
			else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) _r = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickSetTargetToNearestPlayerAction(sender);
			else _r = sender.ActiveAgent.Tick(sender);
			break;
		default:
			// Ids outside the three actions in sa are logged and treated as Failure.
			Resources.LogError("Tree evaluation error: Invalid ID: " + id);
			_r = BehaveResult.Failure;
			break;
		}
		// Unknown marks "no active action". The parameters are cleared so no value leaks into the
		// next call.
		ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		ActiveStringParameter = string.Empty;
		ActiveFloatParameter = 0;

		// A result override set in the debugger for this action's name replaces whatever the agent
		// returned.
		if (BLAIPlayerBehavior.IsAction(id))
		{
			string n = ((BLAIPlayerBehavior.ActionType)id).ToString();
			if (Debugger.Debugging.HasOverride(sender, n)) _r = Debugger.Debugging.GetOverride(sender, n);
		}

		return _r;
	}
	
	/// <summary>
	/// Same dispatch order as TickAgent, falling back to the agent's generic Reset; ids outside the
	/// three actions do nothing.
	/// </summary>
	public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
	{
		ActiveID = id;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;
		switch (id)
		{
		case (int)BLAIPlayerBehavior.ActionType.CheckDistanceToTargetLessThanOrEqualTo:
			if (ARFCheckDistanceToTargetLessThanOrEqualTo != null) ARFCheckDistanceToTargetLessThanOrEqualTo(sender);
			else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCheckDistanceToTargetLessThanOrEqualToAction(sender);
			else sender.ActiveAgent.Reset(sender);
			break;
		case (int)BLAIPlayerBehavior.ActionType.CircleTarget:
			if (ARFCircleTarget != null) ARFCircleTarget(sender);
			else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCircleTargetAction(sender);
			else sender.ActiveAgent.Reset(sender);
			break;
		case (int)BLAIPlayerBehavior.ActionType.SetTargetToNearestPlayer:
			if (ARFSetTargetToNearestPlayer != null) ARFSetTargetToNearestPlayer(sender);
			else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetSetTargetToNearestPlayerAction(sender);
			else sender.ActiveAgent.Reset(sender);
			break;
		}
		ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
		ActiveStringParameter = string.Empty;
		ActiveFloatParameter = 0;
	}

	/// <summary>
	/// Returns false for action ids this tree does not use, leaving all slots unchanged.
	/// </summary>
	public override bool SetInitForward(int id, TickForward forward)
	{
		switch (id)
		{
		case (int)BLAIPlayerBehavior.ActionType.CheckDistanceToTargetLessThanOrEqualTo: AIFCheckDistanceToTargetLessThanOrEqualTo = forward; break;
		case (int)BLAIPlayerBehavior.ActionType.CircleTarget: AIFCircleTarget = forward; break;
		case (int)BLAIPlayerBehavior.ActionType.SetTargetToNearestPlayer: AIFSetTargetToNearestPlayer = forward; break;
		default: return false;
		}
		return true;
	}

	public override bool SetTickForward(int id, TickForward forward)
	{
		switch (id)
		{
		case (int)BLAIPlayerBehavior.ActionType.CheckDistanceToTargetLessThanOrEqualTo: ATFCheckDistanceToTargetLessThanOrEqualTo = forward; break;
		case (int)BLAIPlayerBehavior.ActionType.CircleTarget: ATFCircleTarget = forward; break;
		case (int)BLAIPlayerBehavior.ActionType.SetTargetToNearestPlayer: ATFSetTargetToNearestPlayer = forward; break;
		default: return false;
		}
		return true;
	}

	public override bool SetResetForward(int id, ResetForward forward)
	{
		switch (id)
		{
		case (int)BLAIPlayerBehavior.ActionType.CheckDistanceToTargetLessThanOrEqualTo: ARFCheckDistanceToTargetLessThanOrEqualTo = forward; break;
		case (int)BLAIPlayerBehavior.ActionType.CircleTarget: ARFCircleTarget = forward; break;
		case (int)BLAIPlayerBehavior.ActionType.SetTargetToNearestPlayer: ARFSetTargetToNearestPlayer = forward; break;
		default: return false;
		}
		return true;
	}

	/// <summary>
	/// Clears the delegates in all nine slots that are bound to the given target object.
	/// </summary>
	public override void ResetForwards(object target)
	{
		Resources.ClearDelegate(ref AIFCheckDistanceToTargetLessThanOrEqualTo, target);
		Resources.ClearDelegate(ref ATFCheckDistanceToTargetLessThanOrEqualTo, target);
		Resources.ClearDelegate(ref ARFCheckDistanceToTargetLessThanOrEqualTo, target);
		Resources.ClearDelegate(ref AIFCircleTarget, target);
		Resources.ClearDelegate(ref ATFCircleTarget, target);
		Resources.ClearDelegate(ref ARFCircleTarget, target);
		Resources.ClearDelegate(ref AIFSetTargetToNearestPlayer, target);
		Resources.ClearDelegate(ref ATFSetTargetToNearestPlayer, target);
		Resources.ClearDelegate(ref ARFSetTargetToNearestPlayer, target);
	}
	
	/// <summary>
	/// Binds forwards by name, using the action name plus the Action suffix. A null target binds
	/// nothing.
	/// </summary>
	public override void ReflectForwards(object target)
	{
		if (target != null)
		{
			base.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.CheckDistanceToTargetLessThanOrEqualTo, "CheckDistanceToTargetLessThanOrEqualToAction");
			base.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.CircleTarget, "CircleTargetAction");
			base.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.SetTargetToNearestPlayer, "SetTargetToNearestPlayerAction");
		}
	}
	
	/// <summary>
	/// Leaf step 0. It runs SetTargetToNearestPlayer with an empty string and a float of 0, and
	/// resets the action once it finishes.
	/// </summary>
	BehaveResult Tick0(Tree sender)
	{
		rst0 = true;
		SetActiveComponent(0);
		// On a debugger breakpoint the sender is unplugged; if it was plugged, the step returns
		// Running without ticking, and if it was already unplugged, it ticks normally.
		if (Debugger.Debugging.ShouldBreak(this, 0))
		{
			bool p = sender.Plugged;
			sender.Plugged = false;
			if (p) return BehaveResult.Running;
		}
		BehaveResult _r = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.SetTargetToNearestPlayer, init0, sender, string.Empty, 0);
		sender.LastTicked = sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.SetTargetToNearestPlayer;
		// Init runs again on the next call only if this call finished; a Running result keeps the
		// action in progress without re-initialising it.
		init0 = _r != BehaveResult.Running;
		switch (_r)
		{
			case BehaveResult.Success: Reset0(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset0(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}
	
	bool rst0;
	/// <summary>
	/// rst0 is set whenever the step ticks, so ResetAgent goes out once per run and repeated Reset3
	/// calls send nothing more.
	/// </summary>
	void Reset0(Tree sender)
	{
		if (!rst0) return;
		init0 = true;
		sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.SetTargetToNearestPlayer, sender, string.Empty, 0);
		rst0 = false;
	}
	
	BehaveResult Tick1(Tree sender)
	{
		rst1 = true;
		SetActiveComponent(1);
		if (Debugger.Debugging.ShouldBreak(this, 1))
		{
			bool p = sender.Plugged;
			sender.Plugged = false;
			if (p) return BehaveResult.Running;
		}
		// Passes 7 as the float parameter; Reset1 sends the same value so the reset sees the
		// parameter the tick used.
		BehaveResult _r = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.CheckDistanceToTargetLessThanOrEqualTo, init1, sender, string.Empty, 7);
		sender.LastTicked = sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.CheckDistanceToTargetLessThanOrEqualTo;
		init1 = _r != BehaveResult.Running;
		switch (_r)
		{
			case BehaveResult.Success: Reset1(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset1(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}
	
	bool rst1;
	void Reset1(Tree sender)
	{
		if (!rst1) return;
		init1 = true;
		sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.CheckDistanceToTargetLessThanOrEqualTo, sender, string.Empty, 7);
		rst1 = false;
	}
	
	BehaveResult Tick2(Tree sender)
	{
		rst2 = true;
		SetActiveComponent(2);
		if (Debugger.Debugging.ShouldBreak(this, 2))
		{
			bool p = sender.Plugged;
			sender.Plugged = false;
			if (p) return BehaveResult.Running;
		}
		// Passes 5 as the float parameter, matched in Reset2.
		BehaveResult _r = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.CircleTarget, init2, sender, string.Empty, 5);
		sender.LastTicked = sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.CircleTarget;
		init2 = _r != BehaveResult.Running;
		switch (_r)
		{
			case BehaveResult.Success: Reset2(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset2(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}
	
	bool rst2;
	void Reset2(Tree sender)
	{
		if (!rst2) return;
		init2 = true;
		sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.CircleTarget, sender, string.Empty, 5);
		rst2 = false;
	}
	
	/// <summary>
	/// Sequence over steps 0 to 2. A Success moves idx3 on and runs the next step in the same call,
	/// a Failure resets the whole sequence and fails, and Running keeps idx3 for the next tick.
	/// </summary>
	BehaveResult Tick3(Tree sender)
	{
		rst3 = true;
		SetActiveComponent(3);
		if (Debugger.Debugging.ShouldBreak(this, 3))
		{
			bool p = sender.Plugged;
			sender.Plugged = false;
			if (p) return BehaveResult.Running;
		}
		BehaveResult _r = BehaveResult.Failure;
		switch (idx3)
		{
		case 0:
			_r = Tick0(sender);
			break;
		case 1:
			_r = Tick1(sender);
			break;
		case 2:
			_r = Tick2(sender);
			break;
		// idx3 can only reach 3 or more if it was not reset, so the sequence treats that case as
		// already complete.
		default:
			Reset3(sender);
			return BehaveResult.Success;
		}
		switch (_r)
		{
		case BehaveResult.Success:
			// Example: step 0 succeeds, idx3 becomes 1 and Tick3 recurses into Tick1; if that
			// returns Running, Running is returned and the next tick resumes at step 1. When step
			// 2 succeeds, idx3 becomes 3, the sequence resets to 0 and returns Success.
			if (++idx3 >= 3) { Reset3(sender); return BehaveResult.Success; }
			// Each case recurses to tick the next step at once, so a chain of immediate successes
			// finishes in a single tick.
			switch (idx3-1)
			{
			case 0: return Tick3(sender);
			case 1: return Tick3(sender);
			case 2: return Tick3(sender);
			}
			return BehaveResult.Running;

		case BehaveResult.Failure: Reset3(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}

	int idx3; bool rst3;
	/// <summary>
	/// Returns idx3 to the first step and resets each child; the children's own rst flags skip any
	/// step that has not ticked since its last reset.
	/// </summary>
	void Reset3(Tree sender)
	{
		if (!rst3) return;
		idx3 = 0;
		Reset0(sender);
		Reset1(sender);
		Reset2(sender);
		rst3 = false;
	}
}
