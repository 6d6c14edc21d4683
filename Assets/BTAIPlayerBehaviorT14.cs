/*
 * Runs a four-child selector behaviour tree for an agent. On each tick, Tick publishes the agent
 * and data, then Tick0 tries the children in order. Children 1 to 3 tick the referenced trees held
 * in ref1 to ref3, and child 4 runs the Idle action through TickAgent. A child's Failure moves the
 * selector to the next child on the following tick, while Success, or Failure of all four, resets
 * the whole tree. TickAgent and ResetAgent route each action call to per-action delegates set with
 * SetInitForward, SetTickForward, SetResetForward or ReflectForwards, falling back to methods of
 * the blueprint agent type, and debugger hooks can pause a tick or replace an action's result.
 */
using Behave.Debugger;
using Behave.Runtime;

/// <summary>
/// Extends the runtime Tree base, which holds the shared Active*, LastTicked*, TickActive and
/// ResetRequest state that this class reads and writes during ticks and resets.
/// </summary>
public class BTAIPlayerBehaviorT14 : Tree
{
    /// <summary>
    /// Referenced subtrees ticked as children 1, 2 and 3 of the selector; SetActiveComponent
    /// exposes each one as ActiveReferenceTree while it runs, and Reset1 to Reset3 reset them.
    /// </summary>
    private BTAIPlayerBehaviorT10 ref1 = new BTAIPlayerBehaviorT10();
    private BTAIPlayerBehaviorT11 ref2 = new BTAIPlayerBehaviorT11();
    private BTAIPlayerBehaviorT8 ref3 = new BTAIPlayerBehaviorT8();

    /// <summary>
    /// Backs the Plugged property; each Tick method sets sender.Plugged to false when the debugger
    /// asks to break at that component.
    /// </summary>
    private bool m_Plugged = true;
    /// <summary>
    /// Set only by the agent constructor right after Debugging.Register, so SetActiveComponent
    /// sends debugger updates only for a registered tree; the parameterless constructor leaves it
    /// false.
    /// </summary>
    private bool m_DidRegisterDebug = false;

    /// <summary>
    /// Three delegates per action: the AIF one is called on an init tick, the ATF one on every tick
    /// and the ARF one on reset. Each stays null until set through a Set*Forward method or
    /// ReflectForwards, and a null entry makes TickAgent and ResetAgent fall back to the blueprint
    /// agent's methods or the agent's generic Tick and Reset.
    /// </summary>
    private TickForward AIFCheckChaseState = null;
    private TickForward ATFCheckChaseState = null;
    private ResetForward ARFCheckChaseState = null;
    private TickForward AIFCheckRunFromTargetState = null;
    private TickForward ATFCheckRunFromTargetState = null;
    private ResetForward ARFCheckRunFromTargetState = null;
    private TickForward AIFCheckStateGetWeapon = null;
    private TickForward ATFCheckStateGetWeapon = null;
    private ResetForward ARFCheckStateGetWeapon = null;
    private TickForward AIFDropWeapon = null;
    private TickForward ATFDropWeapon = null;
    private ResetForward ARFDropWeapon = null;
    private TickForward AIFIdle = null;
    private TickForward ATFIdle = null;
    private ResetForward ARFIdle = null;
    private TickForward AIFPickupWeapon = null;
    private TickForward ATFPickupWeapon = null;
    private ResetForward ARFPickupWeapon = null;
    private TickForward AIFRandomizeTargetMovePosition = null;
    private TickForward ATFRandomizeTargetMovePosition = null;
    private ResetForward ARFRandomizeTargetMovePosition = null;
    private TickForward AIFRunFromTarget = null;
    private TickForward ATFRunFromTarget = null;
    private ResetForward ARFRunFromTarget = null;
    private TickForward AIFSetTargetWeapon = null;
    private TickForward ATFSetTargetWeapon = null;
    private ResetForward ARFSetTargetWeapon = null;

    internal BTAIPlayerBehaviorT14(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection, bool reflectAgent)
    {
        // Core.Init runs first in both constructor bodies. The values assigned next are the same
        // ones that Reset and TickAgent restore, so a freshly built tree and a reset tree start
        // from identical state.
        Behave.Runtime.Core.Init();
        ActiveCollection = collection;
        ActiveContext = 22;
        LastTicked = LastTickedAction = ActiveID = 61;
        LastTickedDecorator = 62;
        // -1 means no component has run yet; SetActiveComponent sets 0 for the selector and 1 to 4
        // for its children.
        ActiveComponent = -1;
        TickInit = TickActive = false;
        // Registration happens before Init and before any tick, and m_DidRegisterDebug records it
        // so later debugger updates are sent only for this instance.
        Debugging.Register(this, agent);
        m_DidRegisterDebug = true;
        Init(agent);
        // Delegates are looked up on the agent by name only when reflectAgent is true; otherwise
        // all forwards stay null until set explicitly.
        if (reflectAgent) ReflectForwards(agent);
    }

    internal BTAIPlayerBehaviorT14(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection) :
        this(agent, collection, true)
    {
    }

    /// <summary>
    /// A call with an agent statically typed as the blueprint picks this overload over the IAgent
    /// one. Reflection is skipped because TickAgent and ResetAgent already call that type's Init,
    /// Tick and Reset methods directly whenever no delegate is set.
    /// </summary>
    internal BTAIPlayerBehaviorT14(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, Behave.Runtime.ICollection collection) :
        this(agent, collection, false)
    {
    }

    /// <summary>
    /// Creates the tree without an agent: it skips debugger registration and Init, so
    /// m_DidRegisterDebug stays false and SetActiveComponent sends no debugger updates for this
    /// instance.
    /// </summary>
    internal BTAIPlayerBehaviorT14()
    {
        Behave.Runtime.Core.Init();
    }

    /// <summary>
    /// Finalizer removes the tree from the debugger when the instance is collected.
    /// </summary>
    ~BTAIPlayerBehaviorT14()
    {
        Debugging.Unregister(this);
    }

    /// <summary>
    /// Action IDs this tree can call, returned unchanged by SupportedActions; the array is static
    /// and shared by every instance.
    /// </summary>
    private static int[] sa = { 27, 30, 31, 38, 41, 47, 49, 55, 58, };

    public override System.Type LibraryActions
    {
        get { return typeof(BLAIPlayerBehavior.ActionType); }
    }

    public override int[] SupportedActions
    {
        get { return sa; }
    }

    public override float Frequency
    {
        get { return 1; }
    }

    public override string Name
    {
        get { return "Character/Player/Destination"; }
    }

    public override string ToString()
    {
        return Name;
    }

    public override int DataSize
    {
        get { return 243; }
    }

    public override bool DebugAvailable
    {
        get { return true; }
    }

    public override byte[] AssetData
    {
        // Asset bytes are produced by the library from the key 14 and this instance, not stored in
        // the class.
        get { return BLAIPlayerBehavior.TreeAssetData(14, this); }
    }

    public override bool Plugged
    {
        get { return m_Plugged; }
        set { m_Plugged = value; }
    }

    /// <summary>
    /// Records which of the five components is running: 0 is the selector and 1 to 4 are its
    /// children. IDs 1 to 3 also expose the matching referenced tree as ActiveReferenceTree, and
    /// every other ID, including 0 and 4, clears it to null.
    /// </summary>
    private void SetActiveComponent(int id)
    {
        ActiveComponent = id;
        switch (id)
        {
            case 1:
                ActiveReferenceTree = ref1;
                break;
            case 2:
                ActiveReferenceTree = ref2;
                break;
            case 3:
                ActiveReferenceTree = ref3;
                break;
            default:
                ActiveReferenceTree = null;
                break;
        }

        // A referenced tree whose ID is still 0 is registered with the debugger at the moment it
        // becomes active.
        if (ActiveReferenceTree != null && ActiveReferenceTree.ID == 0)
        {
            Debugging.RegisterReferenceTree(ActiveReferenceTree);
        }

        if (m_DidRegisterDebug) Debugging.Update(this);
    }

    /// <summary>
    /// Runs one tick. It publishes the agent and data on the tree so children and actions can read
    /// them through sender, runs the selector, then clears them again. TickActive is true only for
    /// this span, which makes any Reset call made from inside the tick set ResetRequest instead of
    /// resetting mid-evaluation.
    /// </summary>
    public override BehaveResult Tick(IAgent agent, Tree sender, object data)
    {
        TickActive = true;
        ActiveAgent = agent;
        ActiveData = data;
        // The tick time is taken from Resources.Time before any child runs, so every component in
        // this tick sees the same value.
        LastTickTime = Resources.Time;

        var result = Tick0(sender);

        ActiveData = null;
        ActiveAgent = null;
        TickActive = false;

        // The deferred reset runs only after TickActive has been cleared; otherwise Reset would
        // just set the request again and return.
        if (ResetRequest)
        {
            Reset(agent, sender, data);
        }

        return result;
    }

    /// <summary>
    /// Resets the selector and every child that has ticked since its last reset, then restores the
    /// starting context values. Called while a tick is in progress, it only records the request,
    /// and Tick performs the reset once Tick0 has returned.
    /// </summary>
    public override void Reset(IAgent agent, Tree sender, object data)
    {
        if (TickActive)
        {
            ResetRequest = true;
            return;
        }

        ResetRequest = false;
        // Agent and data are published during Reset0 so child resets can pass sender.ActiveAgent
        // and sender.ActiveData to the referenced trees and ResetAgent.
        ActiveAgent = agent;
        ActiveData = data;
        Reset0(sender);
        ActiveData = null;
        ActiveAgent = null;

        // Same values the constructor assigns, so LastTicked and the context no longer point at a
        // component of the finished run.
        LastTicked = LastTickedAction = 61;
        LastTickedDecorator = 62;
        ActiveContext = 22;
    }

    /// <summary>
    /// Runs one action by ID for the tree in sender, using sender.ActiveAgent. For this tree's nine
    /// actions, an init call first runs the init delegate or the blueprint Init method. The tick
    /// then prefers the tick delegate, then the blueprint Tick method, then the agent's generic
    /// Tick. With a non-blueprint agent and no init delegate, init is skipped and result stays
    /// Success. Example: Idle with init true, where InitIdleAction returns Success, goes on to
    /// TickIdleAction in the same call.
    /// </summary>
    public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter)
    {
        var result = BehaveResult.Success;
        // The ID and parameters are published so the called action code can read them from the
        // tree; they are cleared again after the switch.
        ActiveID = id;
        TickInit = init;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
        switch ((BLAIPlayerBehavior.ActionType)id)
        {
            case BLAIPlayerBehavior.ActionType.CheckChaseState:
                if (init)
                {
                    if (AIFCheckChaseState != null)
                        result = AIFCheckChaseState(sender);
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCheckChaseStateAction(sender);

                    // A Failure from init ends the case, so the tick half never runs for an action
                    // that did not start, and Failure is what the caller receives.
                    if (result == BehaveResult.Failure) break;
                }
                if (ATFCheckChaseState != null)
                    result = ATFCheckChaseState(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCheckChaseStateAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            case BLAIPlayerBehavior.ActionType.CheckRunFromTargetState:
                if (init)
                {
                    if (AIFCheckRunFromTargetState != null)
                        result = AIFCheckRunFromTargetState(sender);
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCheckRunFromTargetStateAction(sender);

                    if (result == BehaveResult.Failure) break;
                }
                if (ATFCheckRunFromTargetState != null)
                    result = ATFCheckRunFromTargetState(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCheckRunFromTargetStateAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            case BLAIPlayerBehavior.ActionType.CheckStateGetWeapon:
                if (init)
                {
                    if (AIFCheckStateGetWeapon != null)
                        result = AIFCheckStateGetWeapon(sender);
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCheckStateGetWeaponAction(sender);

                    if (result == BehaveResult.Failure) break;
                }
                if (ATFCheckStateGetWeapon != null)
                    result = ATFCheckStateGetWeapon(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCheckStateGetWeaponAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            case BLAIPlayerBehavior.ActionType.DropWeapon:
                if (init)
                {
                    if (AIFDropWeapon != null)
                        result = AIFDropWeapon(sender);
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitDropWeaponAction(sender);

                    if (result == BehaveResult.Failure) break;
                }
                if (ATFDropWeapon != null)
                    result = ATFDropWeapon(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickDropWeaponAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            case BLAIPlayerBehavior.ActionType.Idle:
                if (init)
                {
                    if (AIFIdle != null)
                        result = AIFIdle(sender);
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitIdleAction(sender);

                    if (result == BehaveResult.Failure) break;
                }
                if (ATFIdle != null)
                    result = ATFIdle(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickIdleAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            case BLAIPlayerBehavior.ActionType.PickupWeapon:
                if (init)
                {
                    if (AIFPickupWeapon != null)
                        result = AIFPickupWeapon(sender);
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitPickupWeaponAction(sender);

                    if (result == BehaveResult.Failure) break;
                }
                if (ATFPickupWeapon != null)
                    result = ATFPickupWeapon(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickPickupWeaponAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            case BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition:
                if (init)
                {
                    if (AIFRandomizeTargetMovePosition != null)
                        result = AIFRandomizeTargetMovePosition(sender);
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitRandomizeTargetMovePositionAction(sender);

                    if (result == BehaveResult.Failure) break;
                }
                if (ATFRandomizeTargetMovePosition != null)
                    result = ATFRandomizeTargetMovePosition(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickRandomizeTargetMovePositionAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            case BLAIPlayerBehavior.ActionType.RunFromTarget:
                if (init)
                {
                    if (AIFRunFromTarget != null)
                        result = AIFRunFromTarget(sender);
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitRunFromTargetAction(sender);

                    if (result == BehaveResult.Failure) break;
                }
                if (ATFRunFromTarget != null)
                    result = ATFRunFromTarget(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickRunFromTargetAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            case BLAIPlayerBehavior.ActionType.SetTargetWeapon:
                if (init)
                {
                    if (AIFSetTargetWeapon != null)
                        result = AIFSetTargetWeapon(sender);
                    else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitSetTargetWeaponAction(sender);

                    if (result == BehaveResult.Failure) break;
                }
                if (ATFSetTargetWeapon != null)
                    result = ATFSetTargetWeapon(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickSetTargetWeaponAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            default:
                // Any ID outside this tree's nine actions is logged and returns Failure.
                Resources.LogError("Tree evaluation error: Invalid ID: " + id);
                result = BehaveResult.Failure;
                break;
        }

        // Restores the same ActiveID the constructor sets and empties the parameters, so nothing
        // from this action is visible once it returns.
        ActiveID = 61;
        ActiveStringParameter = string.Empty;
        ActiveFloatParameter = 0;

        // Debugger overrides are applied last, so a result set under this action's name in the
        // debugger replaces whatever the action returned, including a Failure from init.
        if (BLAIPlayerBehavior.IsAction(id))
        {
            // The action's enum name is the key under which the debugger stores overrides.
            var actionValue = ((BLAIPlayerBehavior.ActionType)id).ToString();
            if (Debugging.HasOverride(sender, actionValue)) result = Debugging.GetOverride(sender, actionValue);
        }

        return result;
    }

    /// <summary>
    /// Resets one action by ID, using the same priority as TickAgent: the reset delegate first,
    /// then the blueprint Reset method, then the agent's generic Reset. There is no default case,
    /// so an unknown ID only sets and then clears the active fields.
    /// </summary>
    public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
    {
        ActiveID = id;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
        switch ((BLAIPlayerBehavior.ActionType)id)
        {
            case BLAIPlayerBehavior.ActionType.CheckChaseState:
                if (ARFCheckChaseState != null)
                    ARFCheckChaseState(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCheckChaseStateAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
            case BLAIPlayerBehavior.ActionType.CheckRunFromTargetState:
                if (ARFCheckRunFromTargetState != null)
                    ARFCheckRunFromTargetState(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCheckRunFromTargetStateAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
            case BLAIPlayerBehavior.ActionType.CheckStateGetWeapon:
                if (ARFCheckStateGetWeapon != null)
                    ARFCheckStateGetWeapon(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCheckStateGetWeaponAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
            case BLAIPlayerBehavior.ActionType.DropWeapon:
                if (ARFDropWeapon != null)
                    ARFDropWeapon(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetDropWeaponAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
            case BLAIPlayerBehavior.ActionType.Idle:
                if (ARFIdle != null)
                    ARFIdle(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetIdleAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
            case BLAIPlayerBehavior.ActionType.PickupWeapon:
                if (ARFPickupWeapon != null)
                    ARFPickupWeapon(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetPickupWeaponAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
            case BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition:
                if (ARFRandomizeTargetMovePosition != null)
                    ARFRandomizeTargetMovePosition(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetRandomizeTargetMovePositionAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
            case BLAIPlayerBehavior.ActionType.RunFromTarget:
                if (ARFRunFromTarget != null)
                    ARFRunFromTarget(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetRunFromTargetAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
            case BLAIPlayerBehavior.ActionType.SetTargetWeapon:
                if (ARFSetTargetWeapon != null)
                    ARFSetTargetWeapon(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                    ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetSetTargetWeaponAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
        }

        ActiveID = 61;
        ActiveStringParameter = string.Empty;
        ActiveFloatParameter = 0;
    }

    /// <summary>
    /// Stores the init delegate for one action; storing null restores the blueprint or default path
    /// in TickAgent. Returns false and stores nothing for IDs outside this tree's nine actions, so
    /// the caller can tell whether the action belongs here.
    /// </summary>
    public override bool SetInitForward(int id, TickForward forward)
    {
        switch ((BLAIPlayerBehavior.ActionType)id)
        {
            case BLAIPlayerBehavior.ActionType.CheckChaseState:
                AIFCheckChaseState = forward;
                break;
            case BLAIPlayerBehavior.ActionType.CheckRunFromTargetState:
                AIFCheckRunFromTargetState = forward;
                break;
            case BLAIPlayerBehavior.ActionType.CheckStateGetWeapon:
                AIFCheckStateGetWeapon = forward;
                break;
            case BLAIPlayerBehavior.ActionType.DropWeapon:
                AIFDropWeapon = forward;
                break;
            case BLAIPlayerBehavior.ActionType.Idle:
                AIFIdle = forward;
                break;
            case BLAIPlayerBehavior.ActionType.PickupWeapon:
                AIFPickupWeapon = forward;
                break;
            case BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition:
                AIFRandomizeTargetMovePosition = forward;
                break;
            case BLAIPlayerBehavior.ActionType.RunFromTarget:
                AIFRunFromTarget = forward;
                break;
            case BLAIPlayerBehavior.ActionType.SetTargetWeapon:
                AIFSetTargetWeapon = forward;
                break;
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Same mapping as SetInitForward, for the per-tick delegates read by TickAgent; unknown IDs
    /// return false.
    /// </summary>
    public override bool SetTickForward(int id, TickForward forward)
    {
        switch ((BLAIPlayerBehavior.ActionType)id)
        {
            case BLAIPlayerBehavior.ActionType.CheckChaseState:
                ATFCheckChaseState = forward;
                break;
            case BLAIPlayerBehavior.ActionType.CheckRunFromTargetState:
                ATFCheckRunFromTargetState = forward;
                break;
            case BLAIPlayerBehavior.ActionType.CheckStateGetWeapon:
                ATFCheckStateGetWeapon = forward;
                break;
            case BLAIPlayerBehavior.ActionType.DropWeapon:
                ATFDropWeapon = forward;
                break;
            case BLAIPlayerBehavior.ActionType.Idle:
                ATFIdle = forward;
                break;
            case BLAIPlayerBehavior.ActionType.PickupWeapon:
                ATFPickupWeapon = forward;
                break;
            case BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition:
                ATFRandomizeTargetMovePosition = forward;
                break;
            case BLAIPlayerBehavior.ActionType.RunFromTarget:
                ATFRunFromTarget = forward;
                break;
            case BLAIPlayerBehavior.ActionType.SetTargetWeapon:
                ATFSetTargetWeapon = forward;
                break;
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Same mapping as SetInitForward, for the reset delegates read by ResetAgent; unknown IDs
    /// return false.
    /// </summary>
    public override bool SetResetForward(int id, ResetForward forward)
    {
        switch ((BLAIPlayerBehavior.ActionType)id)
        {
            case BLAIPlayerBehavior.ActionType.CheckChaseState:
                ARFCheckChaseState = forward;
                break;
            case BLAIPlayerBehavior.ActionType.CheckRunFromTargetState:
                ARFCheckRunFromTargetState = forward;
                break;
            case BLAIPlayerBehavior.ActionType.CheckStateGetWeapon:
                ARFCheckStateGetWeapon = forward;
                break;
            case BLAIPlayerBehavior.ActionType.DropWeapon:
                ARFDropWeapon = forward;
                break;
            case BLAIPlayerBehavior.ActionType.Idle:
                ARFIdle = forward;
                break;
            case BLAIPlayerBehavior.ActionType.PickupWeapon:
                ARFPickupWeapon = forward;
                break;
            case BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition:
                ARFRandomizeTargetMovePosition = forward;
                break;
            case BLAIPlayerBehavior.ActionType.RunFromTarget:
                ARFRunFromTarget = forward;
                break;
            case BLAIPlayerBehavior.ActionType.SetTargetWeapon:
                ARFSetTargetWeapon = forward;
                break;
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Passes each of the 27 delegate fields, three per action, by reference to
    /// Resources.ClearDelegate together with target, so that helper can replace the stored delegate
    /// in place.
    /// </summary>
    public override void ResetForwards(object target)
    {
        Resources.ClearDelegate(ref AIFCheckChaseState, target);
        Resources.ClearDelegate(ref ATFCheckChaseState, target);
        Resources.ClearDelegate(ref ARFCheckChaseState, target);
        Resources.ClearDelegate(ref AIFCheckRunFromTargetState, target);
        Resources.ClearDelegate(ref ATFCheckRunFromTargetState, target);
        Resources.ClearDelegate(ref ARFCheckRunFromTargetState, target);
        Resources.ClearDelegate(ref AIFCheckStateGetWeapon, target);
        Resources.ClearDelegate(ref ATFCheckStateGetWeapon, target);
        Resources.ClearDelegate(ref ARFCheckStateGetWeapon, target);
        Resources.ClearDelegate(ref AIFDropWeapon, target);
        Resources.ClearDelegate(ref ATFDropWeapon, target);
        Resources.ClearDelegate(ref ARFDropWeapon, target);
        Resources.ClearDelegate(ref AIFIdle, target);
        Resources.ClearDelegate(ref ATFIdle, target);
        Resources.ClearDelegate(ref ARFIdle, target);
        Resources.ClearDelegate(ref AIFPickupWeapon, target);
        Resources.ClearDelegate(ref ATFPickupWeapon, target);
        Resources.ClearDelegate(ref ARFPickupWeapon, target);
        Resources.ClearDelegate(ref AIFRandomizeTargetMovePosition, target);
        Resources.ClearDelegate(ref ATFRandomizeTargetMovePosition, target);
        Resources.ClearDelegate(ref ARFRandomizeTargetMovePosition, target);
        Resources.ClearDelegate(ref AIFRunFromTarget, target);
        Resources.ClearDelegate(ref ATFRunFromTarget, target);
        Resources.ClearDelegate(ref ARFRunFromTarget, target);
        Resources.ClearDelegate(ref AIFSetTargetWeapon, target);
        Resources.ClearDelegate(ref ATFSetTargetWeapon, target);
        Resources.ClearDelegate(ref ARFSetTargetWeapon, target);
    }

    /// <summary>
    /// A null target is ignored. For each of the nine actions, the base overload receives the
    /// action's ID and its name plus Action, the same suffix the blueprint's Init, Tick and Reset
    /// methods use in TickAgent and ResetAgent.
    /// </summary>
    public override void ReflectForwards(object target)
    {
        if (target == null) return;
        ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.CheckChaseState, "CheckChaseStateAction");
        ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.CheckRunFromTargetState, "CheckRunFromTargetStateAction");
        ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.CheckStateGetWeapon, "CheckStateGetWeaponAction");
        ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.DropWeapon, "DropWeaponAction");
        ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.Idle, "IdleAction");
        ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.PickupWeapon, "PickupWeaponAction");
        ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.RandomizeTargetMovePosition, "RandomizeTargetMovePositionAction");
        ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.RunFromTarget, "RunFromTargetAction");
        ReflectForwards(target, (int)BLAIPlayerBehavior.ActionType.SetTargetWeapon, "SetTargetWeaponAction");
    }

    /// <summary>
    /// Selector over four children in order, with idx0 keeping the current child between ticks.
    /// Running keeps idx0, so the same child resumes next tick. Failure advances idx0 and returns
    /// Running, so the next child is tried on the following tick, not this one. Example: three
    /// referenced trees fail (idx0 1, 2, 3, each Running), then Idle fails, idx0 reaches 4, and the
    /// selector resets and returns Failure.
    /// </summary>
    private BehaveResult Tick0(Tree sender)
    {
        // Marks the selector as ticked so a later Reset0 does real work.
        rst0 = true;
        SetActiveComponent(0);
        sender.ActiveContext = 21;
        // A debugger break unplugs sender and returns Running without ticking any child; if sender
        // was already unplugged, the tick carries on normally.
        if (Debugging.ShouldBreak(this, 0))
        {
            var didPlug = sender.Plugged;
            sender.Plugged = false;
            if (didPlug) return BehaveResult.Running;
        }

        BehaveResult result;
        switch (idx0)
        {
            case 0:
                result = Tick1(sender);
                break;
            case 1:
                result = Tick2(sender);
                break;
            case 2:
                result = Tick3(sender);
                break;
            case 3:
                result = Tick4(sender);
                break;
            // An idx0 outside 0 to 3 resets the selector and fails immediately.
            default:
                Reset0(sender);
                return BehaveResult.Failure;
        }

        // Running matches neither case and falls through to the final return, leaving idx0 on the
        // same child.
        switch (result)
        {
            case BehaveResult.Failure:
                if (++idx0 >= 4)
                {
                    Reset0(sender);
                    return BehaveResult.Failure;
                }

                break;
            case BehaveResult.Success:
                Reset0(sender);
                return BehaveResult.Success;
        }

        return BehaveResult.Running;
    }

    /// <summary>
    /// Puts idx0 back on the first child and calls every child reset; each child reset does nothing
    /// unless that child has ticked since its last reset. The whole method does nothing if the
    /// selector has not ticked since its own last reset.
    /// </summary>
    private void Reset0(Tree sender)
    {
        if (!rst0) return;
        idx0 = 0;
        Reset1(sender);
        Reset2(sender);
        Reset3(sender);
        Reset4(sender);
        rst0 = false;
    }

    /// <summary>
    /// idx0 is the selector's current child index; rst0 to rst4 record whether the selector or a
    /// given child has ticked since it was last reset.
    /// </summary>
    private int idx0;
    private bool rst0;
    private bool rst1;
    private bool rst2;
    private bool rst3;
    private bool rst4;
    /// <summary>
    /// Ticks the first referenced tree with the agent and data that Tick placed on sender. The
    /// child is reset when it ends with Success or Failure so a later run starts afresh, and any
    /// other result is reported as Running.
    /// </summary>
    private BehaveResult Tick1(Tree sender)
    {
        rst1 = true;
        SetActiveComponent(1);
        if (Debugging.ShouldBreak(this, 1))
        {
            var didPlug = sender.Plugged;
            sender.Plugged = false;
            if (didPlug) return BehaveResult.Running;
        }

        switch (ref1.Tick(sender.ActiveAgent, sender, sender.ActiveData))
        {
            case BehaveResult.Success:
            {
                Reset1(sender);
                return BehaveResult.Success;
            }
            case BehaveResult.Failure:
            {
                Reset1(sender);
                return BehaveResult.Failure;
            }
            default:
                return BehaveResult.Running;
        }
    }

    /// <summary>
    /// Skipped when ref1 has not ticked since its last reset, so resetting the selector never
    /// resets an untouched subtree.
    /// </summary>
    private void Reset1(Tree sender)
    {
        if (!rst1) return;
        ref1.Reset(sender.ActiveAgent, sender, sender.ActiveData);
        rst1 = false;
    }

    /// <summary>
    /// Same as Tick1, for the second referenced tree.
    /// </summary>
    private BehaveResult Tick2(Tree sender)
    {
        rst2 = true;
        SetActiveComponent(2);
        if (Debugging.ShouldBreak(this, 2))
        {
            var didPlug = sender.Plugged;
            sender.Plugged = false;
            if (didPlug) return BehaveResult.Running;
        }

        switch (ref2.Tick(sender.ActiveAgent, sender, sender.ActiveData))
        {
            case BehaveResult.Success:
            {
                Reset2(sender);
                return BehaveResult.Success;
            }
            case BehaveResult.Failure:
            {
                Reset2(sender);
                return BehaveResult.Failure;
            }
            default:
                return BehaveResult.Running;
        }
    }

    /// <summary>
    /// Skipped when ref2 has not ticked since its last reset.
    /// </summary>
    private void Reset2(Tree sender)
    {
        if (!rst2) return;
        ref2.Reset(sender.ActiveAgent, sender, sender.ActiveData);
        rst2 = false;
    }

    /// <summary>
    /// Same as Tick1, for the third referenced tree, with one parameter assigned before the tick.
    /// </summary>
    private BehaveResult Tick3(Tree sender)
    {
        rst3 = true;
        SetActiveComponent(3);
        if (Debugging.ShouldBreak(this, 3))
        {
            var didPlug = sender.Plugged;
            sender.Plugged = false;
            if (didPlug) return BehaveResult.Running;
        }

        // The value is assigned before every tick, so the referenced tree runs with 3.5 each time,
        // even if the field was changed elsewhere between ticks.
        ref3.c0p0 = 3.5F;
        switch (ref3.Tick(sender.ActiveAgent, sender, sender.ActiveData))
        {
            case BehaveResult.Success:
            {
                Reset3(sender);
                return BehaveResult.Success;
            }
            case BehaveResult.Failure:
            {
                Reset3(sender);
                return BehaveResult.Failure;
            }
            default:
                return BehaveResult.Running;
        }
    }

    /// <summary>
    /// Skipped when ref3 has not ticked since its last reset.
    /// </summary>
    private void Reset3(Tree sender)
    {
        if (!rst3) return;
        ref3.Reset(sender.ActiveAgent, sender, sender.ActiveData);
        rst3 = false;
    }

    /// <summary>
    /// True when the next Idle tick should run the action's init step; it starts true so the first
    /// run initialises.
    /// </summary>
    private bool init4 = true;
    /// <summary>
    /// Runs the Idle action on sender through TickAgent, then records Idle as both the last ticked
    /// component and the last ticked action.
    /// </summary>
    private BehaveResult Tick4(Tree sender)
    {
        rst4 = true;
        SetActiveComponent(4);
        if (Debugging.ShouldBreak(this, 4))
        {
            var didPlug = sender.Plugged;
            sender.Plugged = false;
            if (didPlug) return BehaveResult.Running;
        }

        var result4 = sender.TickAgent((int)BLAIPlayerBehavior.ActionType.Idle, init4, sender, string.Empty, 0);
        sender.LastTicked = sender.LastTickedAction = (int)BLAIPlayerBehavior.ActionType.Idle;
        // Init runs again only after the action has finished. A Running result clears the flag so
        // later ticks continue without init, while Success or Failure sets it again. Example: the
        // results Running, Running, Success call init on the first tick only.
        init4 = result4 != BehaveResult.Running;
        switch (result4)
        {
            case BehaveResult.Success:
            {
                Reset4(sender);
                return BehaveResult.Success;
            }
            case BehaveResult.Failure:
            {
                Reset4(sender);
                return BehaveResult.Failure;
            }
            default:
                return BehaveResult.Running;
        }
    }

    /// <summary>
    /// Skipped when Idle has not ticked since its last reset. Otherwise it sets init4 so the next
    /// Idle run starts with init, then resets the action through ResetAgent.
    /// </summary>
    private void Reset4(Tree sender)
    {
        if (!rst4) return;
        init4 = true;
        sender.ResetAgent((int)BLAIPlayerBehavior.ActionType.Idle, sender, string.Empty, 0);
        rst4 = false;
    }
}
