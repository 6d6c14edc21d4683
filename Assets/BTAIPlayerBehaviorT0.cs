/// <summary>
/// Runs a two-branch selector behavior tree for a player bot over the actions with ids 33
/// (CheckStateStabbing) and 59 (Stab). Tick sets the active agent and data, then enters Tick1.
/// Tick1 tries the Tick2 leaf (action 33) first and falls back to the Tick0 leaf (action 59) if it
/// fails. Each leaf asks the sender's TickAgent to run its action. TickAgent calls a bound forward
/// delegate if there is one, otherwise the blueprint agent's matching method, otherwise the agent's
/// generic Tick. Reset walks the same nodes through Reset1, Reset2 and Reset0, guarded by per-node
/// flags so only actions ticked since their last reset get ResetAgent.
/// </summary>
public class BTAIPlayerBehaviorT0 : global::Behave.Runtime.Tree
{
    /// <summary>
    /// Set only by the four-argument constructor, and guards the debugger update in
    /// SetActiveComponent.
    /// </summary>
    private bool m_DidRegisterDebug = false;
    /// <summary>
    /// Optional delegates per action. The AIF prefix is the init call, ATF the tick call and ARF
    /// the reset call. When non-null they take priority over the blueprint agent's methods in
    /// TickAgent and ResetAgent.
    /// </summary>
    private global::Behave.Runtime.TickForward AIFCheckStateStabbing;
    private global::Behave.Runtime.TickForward ATFCheckStateStabbing;
    private global::Behave.Runtime.ResetForward ARFCheckStateStabbing;
    private global::Behave.Runtime.TickForward AIFStab;
    private global::Behave.Runtime.TickForward ATFStab;
    private global::Behave.Runtime.ResetForward ARFStab;
    /// <summary>
    /// The rst flags mark that a node was ticked since its last reset, which lets each Reset method
    /// skip nodes that never ran.
    /// </summary>
    private bool rst0 = false;
    /// <summary>
    /// The selector's current child index: 0 is Tick2 (action 33) and 1 is Tick0 (action 59). Any
    /// value of 2 or more means every child has failed.
    /// </summary>
    private int idx1 = 0;
    private bool rst1 = false;
    private bool rst2 = false;
    /// <summary>
    /// Debugger registration happens before base.Init, and forwards are reflected last, so the
    /// agent is already initialised when ReflectForwards runs.
    /// </summary>
    internal BTAIPlayerBehaviorT0(global::Behave.Runtime.IAgent agent, global::Behave.Runtime.ICollection collection, bool reflectAgent) : base()
    {
        this.m_Plugged = true;
        this.init0 = true;
        this.init2 = true;
        global::Behave.Runtime.Core.Init();
        this.ActiveCollection = collection;
        base.ActiveContext = 22;
        base.LastTickedAction = 61;
        this.LastTicked = 61;
        base.ActiveID = 61;
        this.LastTickedDecorator = 62;
        this.ActiveComponent = -1;
        base.TickInit = false;
        base.TickActive = false;
        global::Behave.Debugger.Debugging.Register(this, agent);
        this.m_DidRegisterDebug = true;
        base.Init(agent);
        if (reflectAgent)
        {
            this.ReflectForwards(agent);
        }
    }
    /// <summary>
    /// Generic agents get reflected forwards by default, because TickAgent can only reach their
    /// actions through delegates or the generic Tick.
    /// </summary>
    internal BTAIPlayerBehaviorT0(global::Behave.Runtime.IAgent agent, global::Behave.Runtime.ICollection collection) : this(agent, collection, true)
    {
    }
    /// <summary>
    /// A blueprint agent skips reflection, since TickAgent and ResetAgent call its action methods
    /// directly when no forward is bound.
    /// </summary>
    internal BTAIPlayerBehaviorT0(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, global::Behave.Runtime.ICollection collection) : this(agent, collection, false)
    {
    }
    /// <summary>
    /// The init flags start true so that the first tick of each leaf runs the action's init step.
    /// </summary>
    private bool m_Plugged = true;
    private bool init0 = true;
    private bool init2 = true;
    /// <summary>
    /// Leaves the debugger unregistered and sets none of the state that the other constructor sets.
    /// </summary>
    internal BTAIPlayerBehaviorT0() : base()
    {
        global::Behave.Runtime.Core.Init();
    }

    /// <summary>
    /// The action ids this tree dispatches, matching the cases handled in TickAgent, ResetAgent and
    /// the Set*Forward methods.
    /// </summary>
    private static int[] sa = new int[] { 33, 59 };
    
    public override global::System.Type LibraryActions
    {
        get
        {
            return typeof(global::BLAIPlayerBehavior.ActionType);
        }
    }
    
    public override int[] SupportedActions
    {
        get
        {
            return sa;
        }
    }
    
    public override global::System.Single Frequency
    {
        get
        {
            return 1f;
        }
    }
    
    public override global::System.String Name
    {
        get
        {
            return "Character/Player/Attack/GetStabby";
        }
    }
    public override string ToString()
    {
        return this.Name;
    }

    public override int DataSize
    {
        get
        {
            return 52;
        }
    }
    ~BTAIPlayerBehaviorT0()
    {
        global::Behave.Debugger.Debugging.Unregister(this);
    }
    
    public override bool DebugAvailable
    {
        get
        {
            return true;
        }
    }
    
    public override global::System.Byte[] AssetData
    {
        get
        {
            // Passes index 0 together with this tree to the library's asset data lookup.
            return global::BLAIPlayerBehavior.TreeAssetData(0, this);
        }
    }
    
    public override global::System.Boolean Plugged
    {
        get
        {
            return this.m_Plugged;
        }
        set
        {
            this.m_Plugged = value;
        }
    }
    /// <summary>
    /// Records which node is running so the debugger, when registered, can show the current
    /// position in the tree.
    /// </summary>
    private void SetActiveComponent(int id)
    {
        this.ActiveComponent = id;
        var tree = (global::Behave.Runtime.Tree)null
        ;
        this.ActiveReferenceTree = tree;
        if (this.ActiveReferenceTree != null &&
            this.ActiveReferenceTree.ID == 0)
        {
            global::Behave.Debugger.Debugging.RegisterReferenceTree(this.ActiveReferenceTree);
        }
        if (this.m_DidRegisterDebug)
        {
            global::Behave.Debugger.Debugging.Update(this);
        }
    }
    /// <summary>
    /// Tick wraps one pass of the root node. A Reset requested during that pass is only recorded,
    /// then performed here once TickActive is false again, after the result has been computed.
    /// </summary>
    public override global::Behave.Runtime.BehaveResult Tick(global::Behave.Runtime.IAgent agent, global::Behave.Runtime.Tree sender, object data)
    {
        base.TickActive = true;
        base.ActiveAgent = agent;
        base.ActiveData = data;
        base.LastTickTime = global::Behave.Runtime.Resources.Time;
        global::Behave.Runtime.BehaveResult result = this.Tick1(sender);
        base.ActiveData = null;
        base.ActiveAgent = null;
        base.TickActive = false;
        if (base.ResetRequest)
        {
            this.Reset(agent, sender, data);
        }
        return result;
    }
    /// <summary>
    /// A reset that arrives while a tick is running is deferred: it sets ResetRequest and returns,
    /// and Tick replays it afterwards with the same agent and data.
    /// </summary>
    public override void Reset(global::Behave.Runtime.IAgent agent, global::Behave.Runtime.Tree sender, object data)
    {
        if (base.TickActive)
        {
            base.ResetRequest = true;
            return;
        }
        base.ResetRequest = false;
        base.ActiveAgent = agent;
        base.ActiveData = data;
        this.Reset1(sender);
        base.ActiveData = null;
        base.ActiveAgent = null;
        // Restores the same idle markers the constructor sets, so a reset tree reports the same
        // state as a new one.
        base.LastTickedAction = 61;
        this.LastTicked = 61;
        this.LastTickedDecorator = 62;
        base.ActiveContext = 22;
    }
    /// <summary>
    /// Runs one action by id. When init is true the init step runs first. An init result of Success
    /// is returned without running the tick step. Failure, Running, or no init handler at all (the
    /// result stays Failure) falls through to the tick step.
    /// </summary>
    public override global::Behave.Runtime.BehaveResult TickAgent(
        int id,
        bool init,
        global::Behave.Runtime.Tree sender,
        string stringParameter,
        float floatParameter)
    {
        global::Behave.Runtime.BehaveResult result = global::Behave.Runtime.BehaveResult.Failure;
        base.ActiveID = id;
        base.TickInit = init;
        base.ActiveStringParameter = stringParameter;
        base.ActiveFloatParameter = floatParameter;
        switch (id)
        {
            case 33:
                if (init)
                {
                    if (this.AIFCheckStateStabbing != null)
                    {
                        result = this.AIFCheckStateStabbing(sender);
                    }
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    {
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCheckStateStabbingAction(sender);
                    }
                    // Example: if InitCheckStateStabbingAction returns Success,
                    // TickCheckStateStabbingAction is not called this pass.
                    if (result == global::Behave.Runtime.BehaveResult.Success)
                    {
                        break;
                    }

                }
                if (this.ATFCheckStateStabbing != null)
                {
                    result = this.ATFCheckStateStabbing(sender);
                }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                {
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCheckStateStabbingAction(sender);
                }
                else
                {
                    // Neither a forward nor a blueprint agent is available, so the agent's generic
                    // Tick runs for this id.
                    result = sender.ActiveAgent.Tick(sender);
                }
                break;
            case 59:
                if (init)
                {
                    if (this.AIFStab != null)
                    {
                        result = this.AIFStab(sender);
                    }
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    {
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitStabAction(sender);
                    }
                    if (result == global::Behave.Runtime.BehaveResult.Success)
                    {
                        break;
                    }

                }
                if (this.ATFStab != null)
                {
                    result = this.ATFStab(sender);
                }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                {
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickStabAction(sender);
                }
                else
                {
                    result = sender.ActiveAgent.Tick(sender);
                }
                break;
            // An unknown id is logged but reported as Success, so the calling node does not treat
            // it as a failed action.
            default:
                {
                    global::Behave.Runtime.Resources.LogError("Tree evaluation error: Invalid ID: " + id, new object[0]
                    );
                    result = global::Behave.Runtime.BehaveResult.Success;
                    break;
                }
        }
        // Clears the per-call parameters, so values set for this action do not leak into the next
        // call.
        base.ActiveID = 61;
        base.ActiveStringParameter = string.Empty;
        base.ActiveFloatParameter = 0f;
        // The debugger can replace the result of a named action. This is checked after dispatch,
        // so the real action still runs and only its returned value changes.
        if (global::BLAIPlayerBehavior.IsAction(id))
        {
            string actionName = ((global::BLAIPlayerBehavior.ActionType)id).ToString();
            if (global::Behave.Debugger.Debugging.HasOverride(sender, actionName))
            {
                result = global::Behave.Debugger.Debugging.GetOverride(sender, actionName);
            }
        }
        return result;
    }
    /// <summary>
    /// Mirrors TickAgent's priority order: forward delegate, then blueprint method, then the
    /// agent's generic Reset. Ids other than 33 and 59 do nothing here.
    /// </summary>
    public override void ResetAgent(int id, global::Behave.Runtime.Tree sender, string stringParameter, float floatParameter)
    {
        base.ActiveID = id;
        base.ActiveStringParameter = stringParameter;
        base.ActiveFloatParameter = floatParameter;
        switch (id)
        {
            case 33:
                if (this.ARFCheckStateStabbing != null)
                {
                    this.ARFCheckStateStabbing(sender);
                }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                {
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCheckStateStabbingAction(sender);
                }
                else
                {
                    sender.ActiveAgent.Reset(sender);
                }
                break;
            case 59:
                if (this.ARFStab != null)
                {
                    this.ARFStab(sender);
                }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                {
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetStabAction(sender);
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
    /// Returns false and changes nothing for ids this tree does not support. The same holds for
    /// SetTickForward and SetResetForward.
    /// </summary>
    public override bool SetInitForward(int id, global::Behave.Runtime.TickForward forward)
    {
        switch (id)
        {
            case 33:
                this.AIFCheckStateStabbing = forward;
                break;
            case 59:
                this.AIFStab = forward;
                break;
            default:
                return false;
        }
        return true;
    }
    public override bool SetTickForward(int id, global::Behave.Runtime.TickForward forward)
    {
        switch (id)
        {
            case 33:
                this.ATFCheckStateStabbing = forward;
                break;
            case 59:
                this.ATFStab = forward;
                break;
            default:
                return false;
        }
        return true;
    }
    public override bool SetResetForward(int id, global::Behave.Runtime.ResetForward forward)
    {
        switch (id)
        {
            case 33:
                this.ARFCheckStateStabbing = forward;
                break;
            case 59:
                this.ARFStab = forward;
                break;
            default:
                return false;
        }
        return true;
    }
    /// <summary>
    /// Hands each of the six forward fields, along with the target, to Resources.ClearDelegate.
    /// </summary>
    public override void ResetForwards(object target)
    {
        global::Behave.Runtime.Resources.ClearDelegate<global::Behave.Runtime.TickForward>(ref this.AIFCheckStateStabbing, target);
        global::Behave.Runtime.Resources.ClearDelegate<global::Behave.Runtime.TickForward>(ref this.ATFCheckStateStabbing, target);
        global::Behave.Runtime.Resources.ClearDelegate<global::Behave.Runtime.ResetForward>(ref this.ARFCheckStateStabbing, target);
        global::Behave.Runtime.Resources.ClearDelegate<global::Behave.Runtime.TickForward>(ref this.AIFStab, target);
        global::Behave.Runtime.Resources.ClearDelegate<global::Behave.Runtime.TickForward>(ref this.ATFStab, target);
        global::Behave.Runtime.Resources.ClearDelegate<global::Behave.Runtime.ResetForward>(ref this.ARFStab, target);
    }
    /// <summary>
    /// Binds the ids 33 and 59 to their action names on the target object. A null target leaves all
    /// forwards as they are.
    /// </summary>
    public override void ReflectForwards(object target)
    {
        if (target != null)
        {
            base.ReflectForwards(target, 33, "CheckStateStabbingAction");
            base.ReflectForwards(target, 59, "StabAction");
        }
    }
    
    /// <summary>
    /// Leaf node for action 59. Success and Failure end the leaf and reset it, while Running keeps
    /// it active for the next tick.
    /// </summary>
    private global::Behave.Runtime.BehaveResult Tick0(global::Behave.Runtime.Tree sender)
    {
        this.rst0 = true;

        this.SetActiveComponent(0);
        // At a debugger breakpoint the sender is unplugged. If it was plugged, this tick returns
        // Running without touching the action. If it was already unplugged, the action runs
        // normally.
        if (global::Behave.Debugger.Debugging.ShouldBreak(this, 0))
        {
            var prevPlugged = sender.Plugged;
            sender.Plugged = false;
            if (prevPlugged)
            {
                return global::Behave.Runtime.BehaveResult.Running;
            }
        }
        // Passes init0, so the action's init step runs only on the first tick after a reset or a
        // finished run.
        var tickResult0 = sender.TickAgent(59, this.init0, sender, string.Empty, 0f)
        ;
        sender.LastTickedAction = sender.LastTicked = 59;
        // Running clears init so the next tick continues the action. Any finished result sets it
        // again.
        this.init0 = !(tickResult0 == global::Behave.Runtime.BehaveResult.Running);
        switch (tickResult0)
        {
            case global::Behave.Runtime.BehaveResult.Failure:
            {
                this.Reset0(sender);
                return global::Behave.Runtime.BehaveResult.Failure;
            }
            case global::Behave.Runtime.BehaveResult.Success:
            {
                this.Reset0(sender);
                return global::Behave.Runtime.BehaveResult.Success;
            }
            default:
            {
                return global::Behave.Runtime.BehaveResult.Running;
            }
        }
    }
    /// <summary>
    /// Does nothing unless Tick0 ran since the last reset. This stops Reset1 from sending
    /// ResetAgent(59) for a branch that was never entered.
    /// </summary>
    private void Reset0(global::Behave.Runtime.Tree sender)
    {
        if (!this.rst0)
        {
            return;
        }
        this.init0 = true;
        sender.ResetAgent(59, sender, string.Empty, 0f);
        this.rst0 = false;
    }
    /// <summary>
    /// Selector root that keeps its place in idx1 across ticks.
    /// </summary>
    private global::Behave.Runtime.BehaveResult Tick1(global::Behave.Runtime.Tree sender)
    {
        this.rst1 = true;

        this.SetActiveComponent(1);
        if (global::Behave.Debugger.Debugging.ShouldBreak(this, 1))
        {
            var prevPlugged = sender.Plugged;
            sender.Plugged = false;
            if (prevPlugged)
            {
                return global::Behave.Runtime.BehaveResult.Running;
            }
        }
        // Example trace. Tick 1: action 33 fails, so idx1 becomes 1 and the tree returns Running.
        // Tick 2: action 59 runs with init true and returns Running. Tick 3: action 59 succeeds,
        // so Reset1 sets idx1 back to 0 and the tree returns Success.
        global::Behave.Runtime.BehaveResult result = global::Behave.Runtime.BehaveResult.Failure;
        switch (this.idx1)
        {
            case 0:
                result = this.Tick2(sender);
                break;
            case 1:
                result = this.Tick0(sender);
                break;
            default:
                this.Reset1(sender);
                return global::Behave.Runtime.BehaveResult.Failure;
        }
        switch (result)
        {
            case global::Behave.Runtime.BehaveResult.Failure:
                // A failed child advances to the next one, but the next child is only tried on the
                // following tick, because this pass returns Running.
                if (++this.idx1 >= 2)
                {
                    this.Reset1(sender);
                    return global::Behave.Runtime.BehaveResult.Failure;
                }
                break;
            // Any child's success ends the selector and resets every node, so the next tick starts
            // again from action 33.
            case global::Behave.Runtime.BehaveResult.Success:
                this.Reset1(sender);
                return global::Behave.Runtime.BehaveResult.Success;
        }
        return global::Behave.Runtime.BehaveResult.Running;
    }
    /// <summary>
    /// Resets the children in the order 33 then 59. The rst1 guard makes repeated calls harmless
    /// once the tree is already reset.
    /// </summary>
    private void Reset1(global::Behave.Runtime.Tree sender)
    {
        if (!this.rst1)
        {
            return;
        }
        this.idx1 = 0;
        this.Reset2(sender);
        this.Reset0(sender);
        this.rst1 = false;
    }
    
    /// <summary>
    /// Leaf node for action 33, built the same way as Tick0 but using init2 and rst2.
    /// </summary>
    private global::Behave.Runtime.BehaveResult Tick2(global::Behave.Runtime.Tree sender)
    {
        this.rst2 = true;

        this.SetActiveComponent(2);
        if (global::Behave.Debugger.Debugging.ShouldBreak(this, 2))
        {
            var prevPlugged = sender.Plugged;
            sender.Plugged = false;
            if (prevPlugged)
            {
                return global::Behave.Runtime.BehaveResult.Running;
            }
        }
        var tickResult0 = sender.TickAgent(33, this.init2, sender, string.Empty, 0f)
        ;
        sender.LastTickedAction = sender.LastTicked = 33;
        // Keeps init2 false only while action 33 reports Running.
        this.init2 = !(tickResult0 == global::Behave.Runtime.BehaveResult.Running);
        switch (tickResult0)
        {
            case global::Behave.Runtime.BehaveResult.Failure:
            {
                this.Reset2(sender);
                return global::Behave.Runtime.BehaveResult.Failure;
            }
            case global::Behave.Runtime.BehaveResult.Success:
            {
                this.Reset2(sender);
                return global::Behave.Runtime.BehaveResult.Success;
            }
            default:
            {
                return global::Behave.Runtime.BehaveResult.Running;
            }
        }
    }
    /// <summary>
    /// Skips ResetAgent(33) unless Tick2 ran since the last reset, then sets init2 again for the
    /// next entry.
    /// </summary>
    private void Reset2(global::Behave.Runtime.Tree sender)
    {
        if (!this.rst2)
        {
            return;
        }
        this.init2 = true;
        sender.ResetAgent(33, sender, string.Empty, 0f);
        this.rst2 = false;
    }
}
