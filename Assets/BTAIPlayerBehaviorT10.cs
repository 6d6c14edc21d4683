/*
 * Runs four agent actions as a fixed-order sequence: ids 31, 58, 38 and 47, in that order, with 47
 * getting a float parameter of 5. Tick wraps Tick1, which picks one child per tick by idx1. Each
 * child calls sender.TickAgent, and that dispatches to an injected forward delegate, a method on
 * BAAIPlayerBehavior_AIPlayerBotBlueprint, or the agent's generic Tick. The per-node init and rst
 * flags and idx1 persist between ticks, so a running action resumes where it left off. A Reset
 * requested during a tick is deferred until that tick ends.
 */
using System;
using Behave.Debugger;
using Behave.Runtime;

public class BTAIPlayerBehaviorT10 : Tree
{
    /// <summary>
    /// True only after the full constructor has registered this tree with Debugging. The
    /// parameterless constructor leaves it false, so SetActiveComponent then skips debugger
    /// updates.
    /// </summary>
    bool m_DidRegisterDebug;
    /// <summary>
    /// Optional per-action delegates: AIF runs on init, ATF on each tick and ARF on reset. A null
    /// delegate makes TickAgent and ResetAgent fall back to the agent's own methods.
    /// </summary>
    TickForward AIFCheckStateGetWeapon;
    TickForward ATFCheckStateGetWeapon;
    ResetForward ARFCheckStateGetWeapon;
    TickForward AIFDropWeapon;
    TickForward ATFDropWeapon;
    ResetForward ARFDropWeapon;
    TickForward AIFPickupWeapon;
    TickForward ATFPickupWeapon;
    ResetForward ARFPickupWeapon;
    TickForward AIFSetTargetWeapon;
    TickForward ATFSetTargetWeapon;
    ResetForward ARFSetTargetWeapon;
    /// <summary>
    /// Each rstN is set when node N ticks and cleared when it resets, so ResetN only resets an
    /// action that has actually run since its last reset.
    /// </summary>
    bool rst0;
    /// <summary>
    /// Index of the sequence child that Tick1 runs next; 0 to 3 are valid, and anything else makes
    /// Tick1 reset and succeed.
    /// </summary>
    int idx1;
    bool rst1;
    bool rst2;
    bool rst3;
    bool rst4;
    /// <summary>
    /// Sets the idle tracking values, registers with the debugger before Init, and binds forwards
    /// by reflection only when reflectAgent is true.
    /// </summary>
    internal BTAIPlayerBehaviorT10(IAgent agent, ICollection collection, bool reflectAgent)
    {
        m_Plugged = true;
        init0 = true;
        init2 = true;
        init3 = true;
        init4 = true;
        Core.Init();
        ActiveCollection = collection;
        ActiveContext = 22;
        LastTickedAction = 61;
        LastTicked = 61;
        ActiveID = 61;
        LastTickedDecorator = 62;
        ActiveComponent = -1;
        TickInit = false;
        TickActive = false;
        Debugging.Register(this, agent);
        m_DidRegisterDebug = true;
        Init(agent);
        if (reflectAgent)
        {
            ReflectForwards(agent);
        }
    }
    internal BTAIPlayerBehaviorT10(IAgent agent, ICollection collection) : this(agent, collection, true)
    {
    }
    /// <summary>
    /// Passes reflectAgent false, so no forwards are bound and TickAgent reaches this agent type
    /// through its type checks and direct method calls.
    /// </summary>
    internal BTAIPlayerBehaviorT10(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection) : this(agent, collection, false)
    {
    }
    /// <summary>
    /// Each initN starts true so that the first tick of node N runs the action's init step.
    /// </summary>
    bool m_Plugged = true;
    bool init0 = true;
    bool init2 = true;
    bool init3 = true;
    bool init4 = true;
    internal BTAIPlayerBehaviorT10()
    {
        Core.Init();
    }
    /// <summary>
    /// Action ids this tree can dispatch; they match the case labels in TickAgent, ResetAgent and
    /// the SetForward methods.
    /// </summary>
    static int[] sa =
    {
        31, 38, 47, 58
    };
    public override Type LibraryActions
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
            return 1;
        }
    }
    public override string Name
    {
        get
        {
            return "Character/Player/Destination/GetWeapon";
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
            return 62;
        }
    }
    /// <summary>
    /// The finalizer unregisters from Debugging even when the parameterless constructor never
    /// registered.
    /// </summary>
    ~BTAIPlayerBehaviorT10()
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
            return BLAIPlayerBehavior.TreeAssetData(10, this);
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
    /// Records which node is executing and pushes a debugger refresh, but only for instances that
    /// registered in the full constructor.
    /// </summary>
    void SetActiveComponent(int id)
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
    /// Sets the active agent and data only for the duration of Tick1 and then clears them. If Reset
    /// was called during the tick, the deferred reset runs afterward with the same arguments.
    /// </summary>
    public override BehaveResult Tick(IAgent agent, Tree sender, object data)
    {
        TickActive = true;
        ActiveAgent = agent;
        ActiveData = data;
        LastTickTime = Resources.Time;
        var tick = Tick1(sender);
        ActiveData = null;
        ActiveAgent = null;
        TickActive = false;
        if (ResetRequest)
        {
            Reset(agent, sender, data);
        }
        return tick;
    }
    /// <summary>
    /// A reset while a tick is in progress only sets ResetRequest, for Tick to honour once the tick
    /// finishes. Otherwise it resets the whole sequence and restores the same idle values the
    /// constructor set.
    /// </summary>
    public override void Reset(IAgent agent, Tree sender, object data)
    {
        if (TickActive)
        {
            ResetRequest = true;
            return;
        }
        ResetRequest = false;
        ActiveAgent = agent;
        ActiveData = data;
        Reset1(sender);
        ActiveData = null;
        ActiveAgent = null;
        LastTickedAction = 61;
        LastTicked = 61;
        LastTickedDecorator = 62;
        ActiveContext = 22;
    }
    /// <summary>
    /// In each case an init step runs first when init is true, and a Failure from it skips the tick
    /// step. If no init forward exists and the agent is not the blueprint type, result stays
    /// Success and the tick step still runs.
    /// </summary>
    public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter)
    {
        var result = BehaveResult.Success;
        ActiveID = id;
        TickInit = init;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
        string memberName;
        var mask = id;
        switch (mask)
        {
        case 31:
            if (init)
            {
                if (AIFCheckStateGetWeapon != null)
                {
                    result = AIFCheckStateGetWeapon(sender);
                }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                {
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCheckStateGetWeaponAction(sender);
                }
                if (result == BehaveResult.Failure) break;
            }
            if (ATFCheckStateGetWeapon != null)
            {
                result = ATFCheckStateGetWeapon(sender);
            }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
            {
                result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCheckStateGetWeaponAction(sender);
            }
            else
            {
                result = sender.ActiveAgent.Tick(sender);
            }
            break;
        case 38:
            if (init)
            {
                if (AIFDropWeapon != null)
                {
                    result = AIFDropWeapon(sender);
                }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                {
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitDropWeaponAction(sender);
                }
                if (result == BehaveResult.Failure) break;
            }
            if (ATFDropWeapon != null)
            {
                result = ATFDropWeapon(sender);
            }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
            {
                result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickDropWeaponAction(sender);
            }
            else
            {
                result = sender.ActiveAgent.Tick(sender);
            }
            break;
        case 47:
            if (init)
            {
                if (AIFPickupWeapon != null)
                {
                    result = AIFPickupWeapon(sender);
                }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                {
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitPickupWeaponAction(sender);
                }
                if (result == BehaveResult.Failure) break;
            }
            if (ATFPickupWeapon != null)
            {
                result = ATFPickupWeapon(sender);
            }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
            {
                result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickPickupWeaponAction(sender);
            }
            else
            {
                result = sender.ActiveAgent.Tick(sender);
            }
            break;
        case 58:
            if (init)
            {
                if (AIFSetTargetWeapon != null)
                {
                    result = AIFSetTargetWeapon(sender);
                }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                {
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitSetTargetWeaponAction(sender);
                }
                if (result == BehaveResult.Failure) break;
            }
            if (ATFSetTargetWeapon != null)
            {
                result = ATFSetTargetWeapon(sender);
            }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
            {
                result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickSetTargetWeaponAction(sender);
            }
            else
            {
                result = sender.ActiveAgent.Tick(sender);
            }
            break;
        // An id outside sa is logged and reported as Failure.
        default:
            Resources.LogError("Tree evaluation error: Invalid ID: " + id);
            result = BehaveResult.Failure;
            break;
        }
        // Restores the idle id and empty parameters so that values from this action do not leak
        // into later calls.
        ActiveID = 61;
        ActiveStringParameter = string.Empty;
        ActiveFloatParameter = 0;
        // A debugger override replaces whatever the action returned, and it is applied after the
        // real action has already run.
        if (BLAIPlayerBehavior.IsAction(id))
        {
            memberName = ((BLAIPlayerBehavior.ActionType)id).ToString();
            if (Debugging.HasOverride(sender, memberName))
            {
                result = Debugging.GetOverride(sender, memberName);
            }
        }
        return result;
    }
    /// <summary>
    /// Follows the same forward, blueprint method and generic agent fallback order as TickAgent.
    /// With no default case, an unknown id resets nothing but still restores the idle values.
    /// </summary>
    public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
    {
        ActiveID = id;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
        var mask = id;
        switch (mask)
        {
        case 31:
            if (ARFCheckStateGetWeapon != null)
            {
                ARFCheckStateGetWeapon(sender);
            }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
            {
                ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCheckStateGetWeaponAction(sender);
            }
            else
            {
                sender.ActiveAgent.Reset(sender);
            }
            break;
        case 38:
            if (ARFDropWeapon != null)
            {
                ARFDropWeapon(sender);
            }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
            {
                ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetDropWeaponAction(sender);
            }
            else
            {
                sender.ActiveAgent.Reset(sender);
            }
            break;
        case 47:
            if (ARFPickupWeapon != null)
            {
                ARFPickupWeapon(sender);
            }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
            {
                ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetPickupWeaponAction(sender);
            }
            else
            {
                sender.ActiveAgent.Reset(sender);
            }
            break;
        case 58:
            if (ARFSetTargetWeapon != null)
            {
                ARFSetTargetWeapon(sender);
            }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
            {
                ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetSetTargetWeaponAction(sender);
            }
            else
            {
                sender.ActiveAgent.Reset(sender);
            }
            break;
        }
        ActiveID = 61;
        ActiveStringParameter = string.Empty;
        ActiveFloatParameter = 0;
    }
    /// <summary>
    /// Returns false and changes nothing for an id not in sa. Passing null clears the forward, and
    /// the action then falls back to the agent.
    /// </summary>
    public override bool SetInitForward(int id, TickForward forward)
    {
        var mask = id;
        switch (mask)
        {
        case 31:
            AIFCheckStateGetWeapon = forward;
            break;
        case 38:
            AIFDropWeapon = forward;
            break;
        case 47:
            AIFPickupWeapon = forward;
            break;
        case 58:
            AIFSetTargetWeapon = forward;
            break;
        default:
            return false;
        }
        return true;
    }
    public override bool SetTickForward(int id, TickForward forward)
    {
        var mask = id;
        switch (mask)
        {
        case 31:
            ATFCheckStateGetWeapon = forward;
            break;
        case 38:
            ATFDropWeapon = forward;
            break;
        case 47:
            ATFPickupWeapon = forward;
            break;
        case 58:
            ATFSetTargetWeapon = forward;
            break;
        default:
            return false;
        }
        return true;
    }
    public override bool SetResetForward(int id, ResetForward forward)
    {
        var mask = id;
        switch (mask)
        {
        case 31:
            ARFCheckStateGetWeapon = forward;
            break;
        case 38:
            ARFDropWeapon = forward;
            break;
        case 47:
            ARFPickupWeapon = forward;
            break;
        case 58:
            ARFSetTargetWeapon = forward;
            break;
        default:
            return false;
        }
        return true;
    }
    /// <summary>
    /// Clears each of the twelve forward delegates for the given target through
    /// Resources.ClearDelegate.
    /// </summary>
    public override void ResetForwards(object target)
    {
        Resources.ClearDelegate(ref AIFCheckStateGetWeapon, target);
        Resources.ClearDelegate(ref ATFCheckStateGetWeapon, target);
        Resources.ClearDelegate(ref ARFCheckStateGetWeapon, target);
        Resources.ClearDelegate(ref AIFDropWeapon, target);
        Resources.ClearDelegate(ref ATFDropWeapon, target);
        Resources.ClearDelegate(ref ARFDropWeapon, target);
        Resources.ClearDelegate(ref AIFPickupWeapon, target);
        Resources.ClearDelegate(ref ATFPickupWeapon, target);
        Resources.ClearDelegate(ref ARFPickupWeapon, target);
        Resources.ClearDelegate(ref AIFSetTargetWeapon, target);
        Resources.ClearDelegate(ref ATFSetTargetWeapon, target);
        Resources.ClearDelegate(ref ARFSetTargetWeapon, target);
    }
    /// <summary>
    /// Binds all three forwards for each action id to members found on target under the given
    /// action name. A null target binds nothing.
    /// </summary>
    public override void ReflectForwards(object target)
    {
        if (target != null)
        {
            base.ReflectForwards(target, 31, "CheckStateGetWeaponAction");
            base.ReflectForwards(target, 38, "DropWeaponAction");
            base.ReflectForwards(target, 47, "PickupWeaponAction");
            base.ReflectForwards(target, 58, "SetTargetWeaponAction");
        }
    }
    /// <summary>
    /// Leaf node for action 47, ticked with float parameter 5; it is the last child of the
    /// sequence.
    /// </summary>
    BehaveResult Tick0(Tree sender)
    {
        rst0 = true;
        SetActiveComponent(0);
        // On a debugger break, the first hit unplugs the sender and returns Running to pause. When
        // the node is ticked again, Plugged is already false, so execution continues past the
        // break.
        if (Debugging.ShouldBreak(this, 0))
        {
            var plug = sender.Plugged;
            sender.Plugged = false;
            if (plug)
            {
                return BehaveResult.Running;
            }
        }
        var tick = sender.TickAgent(47, init0, sender, string.Empty, 5);
        sender.LastTickedAction = 47;
        sender.LastTicked = 47;
        // Init runs again on the next tick unless the action is still Running, so a running action
        // is resumed rather than restarted.
        init0 = (tick != BehaveResult.Running);
        switch (tick)
        {
        case BehaveResult.Success:
            // A finished action is reset at once, so its next run starts with init.
            Reset0(sender);
            return BehaveResult.Success;
        case BehaveResult.Failure:
            Reset0(sender);
            return BehaveResult.Failure;
        }
        return BehaveResult.Running;
    }
        /// <summary>
        /// Does nothing unless the node has ticked since its last reset, which keeps repeated
        /// Reset1 calls from resetting the action twice.
        /// </summary>
        void Reset0(Tree sender)
    {
        if (!rst0) return;
        init0 = true;
        sender.ResetAgent(47, sender, string.Empty, 5);
        rst0 = false;
    }
    /// <summary>
    /// Sequence node that advances at most one child per tick. For example, a Success from Tick2
    /// sets idx1 to 1 and returns Running, and Tick3 runs on the next tick. A full pass therefore
    /// needs at least four ticks.
    /// </summary>
    BehaveResult Tick1(Tree sender)
    {
        rst1 = true;
        SetActiveComponent(1);
        if (Debugging.ShouldBreak(this, 1))
        {
            var plug = sender.Plugged;
            sender.Plugged = false;
            if (plug)
            {
                return BehaveResult.Running;
            }
        }
        BehaveResult tick;
        // Child order is Tick2 (action 31), Tick3 (58), Tick4 (38), then Tick0 (47).
        switch (idx1)
        {
        case 0:
            tick = Tick2(sender);
            break;
        case 1:
            tick = Tick3(sender);
            break;
        case 2:
            tick = Tick4(sender);
            break;
        case 3:
            tick = Tick0(sender);
            break;
        default:
            Reset1(sender);
            return BehaveResult.Success;
        }
        switch (tick)
        {
        case BehaveResult.Success:
            // After the fourth child succeeds, idx1 reaches 4, so the sequence resets and
            // succeeds.
            if (++idx1 >= 4)
            {
                Reset1(sender);
                return BehaveResult.Success;
            }
            break;
        // Any child failure resets every child and fails the whole sequence, and the next tick
        // starts again from idx1 0.
        case BehaveResult.Failure:
            Reset1(sender);
            return BehaveResult.Failure;
        }
        return BehaveResult.Running;
    }
        /// <summary>
        /// Rewinds the sequence to its first child and resets each child, and each child resets
        /// only if it ran.
        /// </summary>
        void Reset1(Tree sender)
    {
        if (!rst1) return;
        idx1 = 0;
        Reset2(sender);
        Reset3(sender);
        Reset4(sender);
        Reset0(sender);
        rst1 = false;
    }
    /// <summary>
    /// Leaf node for action 31, the first child of the sequence; its result decides whether the
    /// rest runs.
    /// </summary>
    BehaveResult Tick2(Tree sender)
    {
        rst2 = true;
        SetActiveComponent(2);
        if (Debugging.ShouldBreak(this, 2))
        {
            var plug = sender.Plugged;
            sender.Plugged = false;
            if (plug)
            {
                return BehaveResult.Running;
            }
        }
        var tick = sender.TickAgent(31, init2, sender, string.Empty, 0);
        sender.LastTickedAction = 31;
        sender.LastTicked = 31;
        // As in Tick0, init repeats on the next tick unless this action is still Running.
        init2 = (tick != BehaveResult.Running);
        switch (tick)
        {
        case BehaveResult.Success:
            Reset2(sender);
            return BehaveResult.Success;
        case BehaveResult.Failure:
            Reset2(sender);
            return BehaveResult.Failure;
        }
        return BehaveResult.Running;
    }
        void Reset2(Tree sender)
    {
        if (!rst2) return;
        init2 = true;
        sender.ResetAgent(31, sender, string.Empty, 0);
        rst2 = false;
    }
    /// <summary>
    /// Leaf node for action 58, run second in the sequence after action 31 succeeds.
    /// </summary>
    BehaveResult Tick3(Tree sender)
    {
        rst3 = true;
        SetActiveComponent(3);
        if (Debugging.ShouldBreak(this, 3))
        {
            var plug = sender.Plugged;
            sender.Plugged = false;
            if (plug)
            {
                return BehaveResult.Running;
            }
        }
        var tick = sender.TickAgent(58, init3, sender, string.Empty, 0);
        sender.LastTickedAction = 58;
        sender.LastTicked = 58;
        init3 = (tick != BehaveResult.Running);
        switch (tick)
        {
        case BehaveResult.Success:
            Reset3(sender);
            return BehaveResult.Success;
        case BehaveResult.Failure:
            Reset3(sender);
            return BehaveResult.Failure;
        }
        return BehaveResult.Running;
    }
        void Reset3(Tree sender)
    {
        if (!rst3) return;
        init3 = true;
        sender.ResetAgent(58, sender, string.Empty, 0);
        rst3 = false;
    }
    /// <summary>
    /// Leaf node for action 38, run third; action 47 runs only after this one succeeds.
    /// </summary>
    BehaveResult Tick4(Tree sender)
    {
        rst4 = true;
        SetActiveComponent(4);
        if (Debugging.ShouldBreak(this, 4))
        {
            var plug = sender.Plugged;
            sender.Plugged = false;
            if (plug)
            {
                return BehaveResult.Running;
            }
        }
        var tick = sender.TickAgent(38, init4, sender, string.Empty, 0);
        sender.LastTickedAction = 38;
        sender.LastTicked = 38;
        init4 = (tick != BehaveResult.Running);
        switch (tick)
        {
        case BehaveResult.Success:
            Reset4(sender);
            return BehaveResult.Success;
        case BehaveResult.Failure:
            Reset4(sender);
            return BehaveResult.Failure;
        }
        return BehaveResult.Running;
    }
        /// <summary>
        /// Clears this node's rst flag after resetting, so Reset1 can call it safely even when the
        /// node never ran.
        /// </summary>
        void Reset4(Tree sender)
    {
        if (!rst4) return;
        init4 = true;
        sender.ResetAgent(38, sender, string.Empty, 0);
        rst4 = false;
    }
}
