/*
 * Runs a behaviour tree that first ticks the IsWeaponCleaved action and, once it succeeds, steps
 * through InitializeCleave, DislodgeWeapon and ReleaseWeapon in order. Each action is handed to
 * the agent through forward delegates, the blueprint agent's methods, or the plain agent. Tick
 * sets up the active agent and data, walks the Tick0 to Tick5 node methods, and afterwards applies
 * any reset that was requested during the walk. The node methods share the rstN flags, which mark
 * nodes that need resetting, the initN flags, which tell TickAgent to run an action's init step,
 * and idx1, the sequence position kept between ticks. The Set*Forward, ResetForwards and
 * ReflectForwards methods fill or clear the twelve delegate fields that TickAgent and ResetAgent
 * consult before falling back to the agent.
 */
using System.Collections.Generic;

using Behave.Runtime;

using Behave.Debugger;

public class BTAIPlayerBehaviorT12 : Tree
{
	//Initial Values
    private bool init2 = true;
    /// <summary>
    /// Each initN starts true, so the first tick of its action runs the init step. The matching
    /// TickN sets it false while the action reports Running, and ResetN sets it back to true.
    /// </summary>
    private bool init3 = true;
    private bool init4 = true;
    private bool init5 = true;

    //Node state
    private bool rst0;
    /// <summary>
    /// Index of the sequence child that Tick1 ticks next: 0 InitializeCleave, 1 DislodgeWeapon, 2
    /// ReleaseWeapon. Any other value makes Tick1 reset and succeed. Reset1 returns it to 0.
    /// </summary>
    private int idx1;
    /// <summary>
    /// Each rstN is set on entry to TickN and cleared by ResetN. A reset therefore only reaches
    /// nodes ticked since their last reset, and only those actions get a ResetAgent call.
    /// </summary>
    private bool rst1;
    private bool rst2;
    private bool rst3;
    private bool rst4;
    private bool rst5;

    //Begin Reflection part of the Editor generated code
	//Reflection code for DislodgeWeaponAction
	private TickForward AIFDislodgeWeapon;
	/// <summary>
	/// AIF forwards run an action's init step, ATF forwards its tick and ARF forwards its reset.
	/// While a slot is null, TickAgent and ResetAgent fall back to the blueprint agent's methods or
	/// the plain agent.
	/// </summary>
	private TickForward ATFDislodgeWeapon;
	private ResetForward ARFDislodgeWeapon;
	//Reflection code for InitializeCleaveAction
	private TickForward AIFInitializeCleave;
	private TickForward ATFInitializeCleave;
	private ResetForward ARFInitializeCleave;
	//Reflection code for IsWeaponCleavedAction
	private TickForward AIFIsWeaponCleaved;
	private TickForward ATFIsWeaponCleaved;
	private ResetForward ARFIsWeaponCleaved;
	//Reflection code for ReleaseWeaponAction
	private TickForward AIFReleaseWeapon;
	private TickForward ATFReleaseWeapon;
	private ResetForward ARFReleaseWeapon;

    //This is a reference specific to when executing through the debugger
    private bool m_DidRegisterDebug;

    /// <summary>
    /// Starts every activity marker at Unknown and ActiveComponent at -1, so nothing reads as
    /// ticked yet. It then registers this tree and agent with the debugger, runs Init and, only if
    /// reflectAgent is set, binds forwards found on the agent.
    /// </summary>
    internal BTAIPlayerBehaviorT12(IAgent agent, ICollection collection, bool reflectAgent)
    {
        Core.Init();

        ActiveCollection = collection;
        ActiveContext = (int)BLAIPlayerBehavior.ContextType.Unknown;

        LastTickedAction = (int)BLAIPlayerBehavior.ActionType.Unknown;
        LastTicked = (int)BLAIPlayerBehavior.ActionType.Unknown;
        ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
        LastTickedDecorator = 62;

        ActiveComponent = -1;
        TickInit = false;
        TickActive = false;

        Behave.Debugger.Debugging.Register(this, agent);
        m_DidRegisterDebug = true;
        Init(agent);
        if(reflectAgent)
            ReflectForwards(agent);
    }

    /// <summary>
    /// Generic agents always go through reflection, so their methods can be bound as forwards.
    /// </summary>
    internal BTAIPlayerBehaviorT12(IAgent agent, ICollection collection) : this(agent, collection, true)
    {
    }

    /// <summary>
    /// Overload resolution picks this constructor whenever the argument's static type is the
    /// blueprint agent. It skips reflection: with the forward fields left null, TickAgent and
    /// ResetAgent reach the blueprint's Init, Tick and Reset methods through their type checks
    /// instead.
    /// </summary>
    internal BTAIPlayerBehaviorT12(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection) : this(agent, collection, false)
    {
    }



    /// <summary>
    /// Starts true. BreakRequested reads and clears it on the sender when the debugger asks to
    /// pause.
    /// </summary>
    private bool m_Plugged = true;
    /// <summary>
    /// Only calls Core.Init. There is no debugger registration, Init or reflection, so forwards
    /// stay unset until Set*Forward calls fill them.
    /// </summary>
    internal BTAIPlayerBehaviorT12()
    {
        Core.Init();
    }


    /// <summary>
    /// A single static array listing the four action ids this tree can dispatch. SupportedActions
    /// hands it out as-is, and the Set*Forward methods accept exactly these ids.
    /// </summary>
    private static int[] sa = new int[] {(int)BLAIPlayerBehavior.ActionType.DislodgeWeapon, (int)BLAIPlayerBehavior.ActionType.InitializeCleave, (int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved, (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon};

    /// <summary>
    /// The enum used to store non-composites in this tree
    /// </summary>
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
            return 1.00000f;
        }
    }



    public override string Name
    {
        get
        {
            return "Character/Player/BasicBehavior/Cleave";
        }
    }


    public override System.String ToString()
    {
        return Name;
    }



    public override int DataSize
    {
        get
        {
            return 63;
        }
    }


    /// <summary>
    /// Unregisters from the debugger even for instances built by the parameterless constructor,
    /// which never registered.
    /// </summary>
    ~BTAIPlayerBehaviorT12()
    {
        Behave.Debugger.Debugging.Unregister(this);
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
					return BLAIPlayerBehavior.TreeAssetData(12, this);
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
    /// Records which node is being evaluated, so the debugger and BreakRequested see the current
    /// component id. The debugger update runs only when this instance registered itself.
    /// </summary>
    private void SetActiveComponent(int id)
    {
        //This method is called at the beginning of every node

        ActiveComponent = id;

        ActiveReferenceTree = null;
        if (ActiveReferenceTree != null)
        {
            if (ActiveReferenceTree.ID == 0)
            {
                Behave.Debugger.Debugging.RegisterReferenceTree(ActiveReferenceTree);
            }
        }
            if (m_DidRegisterDebug)
                Behave.Debugger.Debugging.Update(this);
    }



    /// <summary>
    /// ActiveAgent and ActiveData are valid only while Tick0 runs and are nulled straight after.
    /// TickActive stays true across the whole walk, so a Reset called from inside an action is only
    /// recorded in ResetRequest and is carried out here once the walk has finished.
    /// </summary>
    public override BehaveResult Tick(IAgent agent, Tree sender, System.Object data)
    {
        TickActive = true;
        ActiveAgent = agent;
        ActiveData = data;
        LastTickTime = Resources.Time;

        var returnValue = Tick0(sender);
        ActiveData = null;
        ActiveAgent = null;
        TickActive = false;

        // Runs after TickActive is cleared; otherwise Reset would just set ResetRequest again and
        // return without resetting.
        if(ResetRequest)
        {
            Reset(agent, sender, data);
        }
        return returnValue;
    }



    /// <summary>
    /// When called during a tick, it only records the request, and Tick performs it afterwards.
    /// Otherwise it resets from the root down, touching only nodes whose rst flag is set, and
    /// returns the last-ticked markers and context to their start values.
    /// </summary>
    public override void Reset(IAgent agent, Tree sender, System.Object data)
    {
        if(TickActive)
        {
            ResetRequest = true;
            return;
        }
        ResetRequest = false;
        ActiveAgent = agent;
        ActiveData = data;
        Reset0(sender);
        ActiveData = null;
        ActiveAgent = null;

        LastTickedAction = (int)BLAIPlayerBehavior.ActionType.Unknown;
        LastTicked = (int)BLAIPlayerBehavior.ActionType.Unknown;
        LastTickedDecorator = 62;
        ActiveContext = (int)BLAIPlayerBehavior.ContextType.Unknown;
    }



    /// <summary>
    /// Runs one action for the node methods: id picks the action and init decides whether its init
    /// step runs first. For example, Tick2 passes init true on its first tick, so
    /// InitializeCleave's init forward or the blueprint's init method runs. A Failure there skips
    /// the tick step and is returned; otherwise the tick step's result is returned.
    /// </summary>
    public override BehaveResult TickAgent(int id, bool init, Tree sender, System.String stringParameter, System.Single floatParameter)
    {
        var returnValue = BehaveResult.Success;
        ActiveID = id;
        TickInit = init;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
		switch (id)
		{
		case (int)BLAIPlayerBehavior.ActionType.DislodgeWeapon:
		{
			if(init)
			{
				//Hand the behaviour to the agent or use the default (if AIF initialised)
				if(AIFDislodgeWeapon != null)
				{returnValue = AIFDislodgeWeapon(sender);}
				else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
				{returnValue = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitDislodgeWeaponAction(sender);}
				// Only an init Failure stops here; Success or Running from init falls through to
				// the tick step in the same call. With no init forward and a non-blueprint agent,
				// returnValue stays Success and the tick step still runs.
				if(returnValue == BehaveResult.Failure)
				{
				    break;
				}
			}
			//Hand the behaviour to the agent or use the default
			if(ATFDislodgeWeapon != null)
			{returnValue = ATFDislodgeWeapon(sender);}
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{returnValue = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickDislodgeWeaponAction(sender);}
			else
			{returnValue = sender.ActiveAgent.Tick(sender);}
			break;
		}
		// Same init-then-tick dispatch as DislodgeWeapon, using the InitializeCleave forwards and
		// blueprint methods.
		case (int)BLAIPlayerBehavior.ActionType.InitializeCleave:
		{
			if(init)
			{
				//Hand the behaviour to the agent or use the default (if AIF initialised)
				if(AIFInitializeCleave != null)
				{returnValue = AIFInitializeCleave(sender);}
				else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
				{returnValue = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitInitializeCleaveAction(sender);}
				if(returnValue == BehaveResult.Failure)
				{
				    break;
				}
			}
			//Hand the behaviour to the agent or use the default
			if(ATFInitializeCleave != null)
			{returnValue = ATFInitializeCleave(sender);}
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{returnValue = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickInitializeCleaveAction(sender);}
			else
			{returnValue = sender.ActiveAgent.Tick(sender);}
			break;
		}
		// Same dispatch again, for the check that Tick5 runs on every root tick.
		case (int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved:
		{
			if(init)
			{
				//Hand the behaviour to the agent or use the default (if AIF initialised)
				if(AIFIsWeaponCleaved != null)
				{returnValue = AIFIsWeaponCleaved(sender);}
				else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
				{returnValue = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitIsWeaponCleavedAction(sender);}
				if(returnValue == BehaveResult.Failure)
				{
				    break;
				}
			}
			//Hand the behaviour to the agent or use the default
			if(ATFIsWeaponCleaved != null)
			{returnValue = ATFIsWeaponCleaved(sender);}
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{returnValue = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickIsWeaponCleavedAction(sender);}
			else
			{returnValue = sender.ActiveAgent.Tick(sender);}
			break;
		}
		// Same dispatch, for the last step of the sequence.
		case (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon:
		{
			if(init)
			{
				//Hand the behaviour to the agent or use the default (if AIF initialised)
				if(AIFReleaseWeapon != null)
				{returnValue = AIFReleaseWeapon(sender);}
				else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
				{returnValue = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitReleaseWeaponAction(sender);}
				if(returnValue == BehaveResult.Failure)
				{
				    break;
				}
			}
			//Hand the behaviour to the agent or use the default
			if(ATFReleaseWeapon != null)
			{returnValue = ATFReleaseWeapon(sender);}
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{returnValue = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickReleaseWeaponAction(sender);}
			else
			{returnValue = sender.ActiveAgent.Tick(sender);}
			break;
		}
		// An id outside the four supported actions logs an error and fails the calling node.
		default:
		{
			Resources.LogError("Tree evaluation error: Invalid ID: " + id);
			returnValue = BehaveResult.Failure;
			break;
		}
		}
        // Clears the per-call fields after the action, so a read outside an action sees Unknown,
        // an empty string and zero.
        ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
        ActiveStringParameter = string.Empty;
        ActiveFloatParameter = 0.00000f;

        //React to debug override
		if(BLAIPlayerBehavior.IsAction(id))
		{
        	string key = ((BLAIPlayerBehavior.ActionType)id).ToString();
        	if (Behave.Debugger.Debugging.HasOverride(sender, key))
           		returnValue = Behave.Debugger.Debugging.GetOverride(sender, key);
		}
        return returnValue;
    }



    /// <summary>
    /// Uses the same three-step fallback as TickAgent, but for resets: the ARF forward, then the
    /// blueprint's reset method, then the agent's Reset. Unlike TickAgent there is no default case,
    /// so an unknown id resets nothing and logs nothing.
    /// </summary>
    public override void ResetAgent(int id, Tree sender, System.String stringParameter, System.Single floatParameter)
    {
        ActiveID = id;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
		switch (id)
		{
		case (int)BLAIPlayerBehavior.ActionType.DislodgeWeapon:
		{
			if(ARFDislodgeWeapon != null)
			{ARFDislodgeWeapon(sender);}
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetDislodgeWeaponAction(sender);}
			else
			{sender.ActiveAgent.Reset(sender);}
			break;
		}
		case (int)BLAIPlayerBehavior.ActionType.InitializeCleave:
		{
			if(ARFInitializeCleave != null)
			{ARFInitializeCleave(sender);}
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetInitializeCleaveAction(sender);}
			else
			{sender.ActiveAgent.Reset(sender);}
			break;
		}
		case (int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved:
		{
			if(ARFIsWeaponCleaved != null)
			{ARFIsWeaponCleaved(sender);}
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetIsWeaponCleavedAction(sender);}
			else
			{sender.ActiveAgent.Reset(sender);}
			break;
		}
		case (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon:
		{
			if(ARFReleaseWeapon != null)
			{ARFReleaseWeapon(sender);}
			else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
			{((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetReleaseWeaponAction(sender);}
			else
			{sender.ActiveAgent.Reset(sender);}
			break;
		}
		}
        ActiveID = (int)BLAIPlayerBehavior.ActionType.Unknown;
        ActiveStringParameter = string.Empty;
        ActiveFloatParameter = 0.00000f;
    }


    //Setters and Resetters for the used Agent forwards

    public override bool SetInitForward(int id, TickForward forward)
    {
        // Returns false for ids not in sa and leaves every field unchanged, so a caller can tell
        // that this tree does not use the action. Passing null for a known id clears that slot and
        // restores the fallback in TickAgent.
        switch(id)
        {
            case (int)BLAIPlayerBehavior.ActionType.DislodgeWeapon:
            {
                AIFDislodgeWeapon = forward;
                break;
            }

            case (int)BLAIPlayerBehavior.ActionType.InitializeCleave:
            {
                AIFInitializeCleave = forward;
                break;
            }

            case (int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved:
            {
                AIFIsWeaponCleaved = forward;
                break;
            }

            case (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon:
            {
                AIFReleaseWeapon = forward;
                break;
            }

            default:
            return false;
        }
        return true;
    }



    public override bool SetTickForward(int id, TickForward forward)
    {
        // Same id rules as SetInitForward, filling the tick slots that TickAgent checks after any
        // init step.
        switch(id)
        {
            case (int)BLAIPlayerBehavior.ActionType.DislodgeWeapon:
            {
                ATFDislodgeWeapon = forward;
                break;
            }

            case (int)BLAIPlayerBehavior.ActionType.InitializeCleave:
            {
                ATFInitializeCleave = forward;
                break;
            }

            case (int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved:
            {
                ATFIsWeaponCleaved = forward;
                break;
            }

            case (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon:
            {
                ATFReleaseWeapon = forward;
                break;
            }

            default:
            return false;
        }
        return true;
    }



    public override bool SetResetForward(int id, ResetForward forward)
    {
        // Same id rules again, filling the slots that ResetAgent checks first.
        switch(id)
        {
            case (int)BLAIPlayerBehavior.ActionType.DislodgeWeapon:
            {
                ARFDislodgeWeapon = forward;
                break;
            }

            case (int)BLAIPlayerBehavior.ActionType.InitializeCleave:
            {
                ARFInitializeCleave = forward;
                break;
            }

            case (int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved:
            {
                ARFIsWeaponCleaved = forward;
                break;
            }

            case (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon:
            {
                ARFReleaseWeapon = forward;
                break;
            }

            default:
            return false;
        }
        return true;
    }



    /// <summary>
    /// Passes each of the twelve forward fields by reference together with target, so
    /// Resources.ClearDelegate can change the field itself.
    /// </summary>
    public override void ResetForwards(System.Object target)
    {
        //DislodgeWeaponAction
        Resources.ClearDelegate(ref AIFDislodgeWeapon, target);
        Resources.ClearDelegate(ref ATFDislodgeWeapon, target);
        Resources.ClearDelegate(ref ARFDislodgeWeapon, target);
        //InitializeCleaveAction
        Resources.ClearDelegate(ref AIFInitializeCleave, target);
        Resources.ClearDelegate(ref ATFInitializeCleave, target);
        Resources.ClearDelegate(ref ARFInitializeCleave, target);
        //IsWeaponCleavedAction
        Resources.ClearDelegate(ref AIFIsWeaponCleaved, target);
        Resources.ClearDelegate(ref ATFIsWeaponCleaved, target);
        Resources.ClearDelegate(ref ARFIsWeaponCleaved, target);
        //ReleaseWeaponAction
        Resources.ClearDelegate(ref AIFReleaseWeapon, target);
        Resources.ClearDelegate(ref ATFReleaseWeapon, target);
        Resources.ClearDelegate(ref ARFReleaseWeapon, target);
    }



    public override void ReflectForwards(System.Object target)
    {
        // A null target binds nothing. Each call pairs an action id with its name stem; these are
        // the same ids the Set*Forward methods accept.
        if (target != null)
        {
        base.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.DislodgeWeapon, "DislodgeWeaponAction");
        base.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.InitializeCleave, "InitializeCleaveAction");
        base.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved, "IsWeaponCleavedAction");
        base.ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon, "ReleaseWeaponAction");
        }
    }

    //Node evaluation

    private bool BreakRequested(Tree sender, int component)
    {
        // When the debugger wants a break at this component, the sender is unplugged and its
        // previous Plugged value is returned. The first hit makes the node return Running without
        // evaluating. A hit on a sender that is already unplugged returns false, so evaluation
        // carries on.
        if (Behave.Debugger.Debugging.ShouldBreak(this, component))
        {
            bool wasPlugged = sender.Plugged;
            sender.Plugged = false;
            return wasPlugged;
        }
        return false;
    }

    //Root: only continues into the cleave sequence while the weapon check does not fail
    private BehaveResult Tick0(Tree sender)
    {
        // Marked before the break check, so Reset0 reaches the children even if this tick pauses
        // or stops early.
        rst0 = true;
        SetActiveComponent(0);
        if (BreakRequested(sender, 0))
            return BehaveResult.Running;

        // The check is re-ticked on every root tick, even while the sequence is midway through.
        // Because Tick5 resets itself on Success, each root tick starts the check with init true.
        // A Running check leaves the sequence untouched for that tick.
        switch (Tick5(sender))
        {
            case BehaveResult.Failure:
                // A failed check resets the whole tree, so the sequence restarts from
                // InitializeCleave next time.
                Reset0(sender);
                return BehaveResult.Failure;
            case BehaveResult.Running:
                return BehaveResult.Running;
            default:
                return Tick1(sender);
        }
    }

    /// <summary>
    /// Does nothing while rst0 is clear, so repeated resets send no duplicate ResetAgent calls.
    /// </summary>
    private void Reset0(Tree sender)
    {
        if (!rst0)
            return;
        Reset1(sender);
        Reset5(sender);
        rst0 = false;
    }

    //Sequence: InitializeCleave, DislodgeWeapon, ReleaseWeapon
    private BehaveResult Tick1(Tree sender)
    {
        rst1 = true;
        SetActiveComponent(1);
        if (BreakRequested(sender, 1))
            return BehaveResult.Running;

        BehaveResult childResult;
        // idx1 survives between ticks, so a child that returned Running is ticked again directly
        // without re-running the earlier children.
        switch (idx1)
        {
            case 0:
                childResult = Tick2(sender);
                break;
            case 1:
                childResult = Tick3(sender);
                break;
            case 2:
                childResult = Tick4(sender);
                break;
            default:
                Reset1(sender);
                return BehaveResult.Success;
        }

        switch (childResult)
        {
            case BehaveResult.Success:
                idx1++;
                if (idx1 >= 3)
                {
                    Reset1(sender);
                    return BehaveResult.Success;
                }
                // Only the step from InitializeCleave to DislodgeWeapon continues in the same
                // tick, repeating the component-1 break check. For example, on tick one
                // InitializeCleave succeeds and DislodgeWeapon returns Running. On tick two
                // DislodgeWeapon succeeds and this returns Running. On tick three ReleaseWeapon
                // succeeds, idx1 reaches 3, and the sequence resets and succeeds.
                if (idx1 == 1)
                    return Tick1(sender);
                return BehaveResult.Running;
            case BehaveResult.Failure:
                // Any child failure resets all three children and idx1, so the next attempt starts
                // from InitializeCleave.
                Reset1(sender);
                return BehaveResult.Failure;
            default:
                return BehaveResult.Running;
        }
    }

    private void Reset1(Tree sender)
    {
        if (!rst1)
            return;
        idx1 = 0;
        Reset2(sender);
        Reset3(sender);
        Reset4(sender);
        rst1 = false;
    }

    //Action InitializeCleave
    private BehaveResult Tick2(Tree sender)
    {
        rst2 = true;
        SetActiveComponent(2);
        // Among the node methods, only this one sets ActiveContext, and it does so before the
        // break check. Reset returns the context to Unknown.
        sender.ActiveContext = 19;
        if (BreakRequested(sender, 2))
            return BehaveResult.Running;

        BehaveResult result = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.InitializeCleave, init2, sender, string.Empty, 0.00000f);
        sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.InitializeCleave;
        sender.LastTicked = (int)BLAIPlayerBehavior.ActionType.InitializeCleave;
        // Makes init true after Success or Failure and false while Running, so the init step runs
        // once per attempt rather than on every tick.
        init2 = result != BehaveResult.Running;

        switch (result)
        {
            case BehaveResult.Success:
                // Finishing resets the node, which also calls ResetAgent for the action. The agent
                // therefore gets a reset after every completed run, not only when the tree is
                // interrupted.
                Reset2(sender);
                return BehaveResult.Success;
            case BehaveResult.Failure:
                Reset2(sender);
                return BehaveResult.Failure;
            default:
                return BehaveResult.Running;
        }
    }

    /// <summary>
    /// Sends ResetAgent only if the node was ticked since its last reset. init2 goes back to true
    /// so the next tick runs the init step again.
    /// </summary>
    private void Reset2(Tree sender)
    {
        if (!rst2)
            return;
        init2 = true;
        sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.InitializeCleave, sender, string.Empty, 0.00000f);
        rst2 = false;
    }

    //Action DislodgeWeapon
    private BehaveResult Tick3(Tree sender)
    {
        rst3 = true;
        SetActiveComponent(3);
        if (BreakRequested(sender, 3))
            return BehaveResult.Running;

        // Reached only after InitializeCleave has succeeded, either in the same tick or on a later
        // tick via idx1.
        BehaveResult result = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.DislodgeWeapon, init3, sender, string.Empty, 0.00000f);
        sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.DislodgeWeapon;
        sender.LastTicked = (int)BLAIPlayerBehavior.ActionType.DislodgeWeapon;
        init3 = result != BehaveResult.Running;

        switch (result)
        {
            case BehaveResult.Success:
                Reset3(sender);
                return BehaveResult.Success;
            case BehaveResult.Failure:
                Reset3(sender);
                return BehaveResult.Failure;
            default:
                return BehaveResult.Running;
        }
    }

    private void Reset3(Tree sender)
    {
        if (!rst3)
            return;
        init3 = true;
        sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.DislodgeWeapon, sender, string.Empty, 0.00000f);
        rst3 = false;
    }

    //Action ReleaseWeapon
    private BehaveResult Tick4(Tree sender)
    {
        rst4 = true;
        SetActiveComponent(4);
        if (BreakRequested(sender, 4))
            return BehaveResult.Running;

        // Reached only on a tick after DislodgeWeapon succeeded, because Tick1 returns Running at
        // that step.
        BehaveResult result = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.ReleaseWeapon, init4, sender, string.Empty, 0.00000f);
        sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon;
        sender.LastTicked = (int)BLAIPlayerBehavior.ActionType.ReleaseWeapon;
        init4 = result != BehaveResult.Running;

        switch (result)
        {
            case BehaveResult.Success:
                Reset4(sender);
                return BehaveResult.Success;
            case BehaveResult.Failure:
                Reset4(sender);
                return BehaveResult.Failure;
            default:
                return BehaveResult.Running;
        }
    }

    private void Reset4(Tree sender)
    {
        if (!rst4)
            return;
        init4 = true;
        sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.ReleaseWeapon, sender, string.Empty, 0.00000f);
        rst4 = false;
    }

    //Action IsWeaponCleaved
    private BehaveResult Tick5(Tree sender)
    {
        rst5 = true;
        SetActiveComponent(5);
        if (BreakRequested(sender, 5))
            return BehaveResult.Running;

        // Its result drives Tick0 directly: Success lets the sequence run, Running holds it, and
        // Failure resets the whole tree.
        BehaveResult result = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved, init5, sender, string.Empty, 0.00000f);
        sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved;
        sender.LastTicked = (int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved;
        init5 = result != BehaveResult.Running;

        switch (result)
        {
            case BehaveResult.Success:
                Reset5(sender);
                return BehaveResult.Success;
            case BehaveResult.Failure:
                Reset5(sender);
                return BehaveResult.Failure;
            default:
                return BehaveResult.Running;
        }
    }

    private void Reset5(Tree sender)
    {
        if (!rst5)
            return;
        init5 = true;
        sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.IsWeaponCleaved, sender, string.Empty, 0.00000f);
        rst5 = false;
    }

}
