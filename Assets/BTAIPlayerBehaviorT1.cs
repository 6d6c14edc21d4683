/*
 * Runs a small behaviour tree whose root sequence ticks three tasks in order:
 * SetStateAttackFalseAction (ID 56), RetractArmsAction (ID 52) and ResetFaceDirectionAction (ID
 * 51). Tick drives the root node Tick3. Tick3 picks a child node by idx3, and each child node
 * calls TickAgent with its task ID. TickAgent tries a registered forward delegate first, then the
 * matching method on the blueprint agent type, then the agent's generic Tick. Per-node init and
 * rst flags record whether a task needs initialising on its next tick and whether a reset has
 * anything to undo. A Reset that arrives while a tick is running is held back through ResetRequest
 * until Tick finishes.
 */
using Behave.Runtime;

public class BTAIPlayerBehaviorT1 : Tree
{
    /// <summary>
    /// True only after the full constructor has registered this tree with the debugger.
    /// SetActiveComponent checks it, so a tree built with the parameterless constructor never
    /// pushes debugger updates.
    /// </summary>
    private bool m_DidRegisterDebug;
    /// <summary>
    /// Forward delegates for each task: AIF runs at task init, ATF on every tick and ARF on reset.
    /// When one is null, TickAgent and ResetAgent fall back to the agent's own methods. The
    /// Set*Forward methods store them and ResetForwards clears them.
    /// </summary>
    private TickForward AIFResetFaceDirection;
    private TickForward ATFResetFaceDirection;
    private ResetForward ARFResetFaceDirection;
    private TickForward AIFRetractArms;
    private TickForward ATFRetractArms;
    private ResetForward ARFRetractArms;
    private TickForward AIFSetStateAttackFalse;
    private TickForward ATFSetStateAttackFalse;
    private ResetForward ARFSetStateAttackFalse;

    /// <summary>
    /// Backs Plugged. The node break handling reads and clears Plugged on the sender tree, not
    /// necessarily on this one.
    /// </summary>
    private bool m_Plugged = true;

    internal BTAIPlayerBehaviorT1(IAgent agent, ICollection collection, bool reflectAgent)
    {
        // All three init flags start true, so the first tick of each task runs its init step
        // before its tick step.
        m_Plugged = true;
        init0 = true;
        init1 = true;
        init2 = true;

        Core.Init();

        ActiveCollection = collection;

        // These starting values are the same constants that Reset and TickAgent restore, so a
        // freshly built tree and a reset tree begin from the same state.
        ActiveContext = 22;
        LastTickedAction = 61;
        LastTicked = 61;
        ActiveID = 61;
        LastTickedDecorator = 62;
        ActiveComponent = -1;
        TickInit = false;
        TickActive = false;

        // Registration is recorded in m_DidRegisterDebug so that SetActiveComponent only sends
        // updates for a tree the debugger knows about.
        Behave.Debugger.Debugging.Register(this, agent);
        m_DidRegisterDebug = true;

        Init(agent);

        // Forwards are reflected from the agent only when reflectAgent is true.
        if (reflectAgent)
            ReflectForwards(agent);
    }

    /// <summary>
    /// A generic agent gets its forwards reflected from its methods by name.
    /// </summary>
    internal BTAIPlayerBehaviorT1(IAgent agent, ICollection collection)
        : this(agent, collection, true) { }

    /// <summary>
    /// Passes false, so no forwards are reflected. Tasks then reach the typed blueprint methods in
    /// TickAgent unless forwards are set explicitly.
    /// </summary>
    internal BTAIPlayerBehaviorT1(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection)
        : this(agent, collection, false) { }

    /// <summary>
    /// Skips debugger registration and Init, which leaves m_DidRegisterDebug false.
    /// </summary>
    internal BTAIPlayerBehaviorT1()
    {
        Core.Init();
    }

    /// <summary>
    /// IDs of the three actions this tree dispatches. They must match the cases in TickAgent,
    /// ResetAgent and the Set*Forward methods.
    /// </summary>
    private static readonly int[] sa = new int[]
    {
        51,52,56
    };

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
        get { return 1.0f; }
    }

    public override string Name
    {
        get { return "Character/Player/Attack/EndAttack"; }
    }

    public override string ToString() { return Name; }

    public override int DataSize
    {
        get { return 57; }
    }

    /// <summary>
    /// Unregisters from the debugger even when the parameterless constructor built this tree and it
    /// never registered.
    /// </summary>
    ~BTAIPlayerBehaviorT1()
    {
        Behave.Debugger.Debugging.Unregister(this);
    }

    public override bool DebugAvailable { get { return true; } }
    public override byte[] AssetData { get { return BLAIPlayerBehavior.TreeAssetData(1, this); } }

    /// Sometimes we need to unplug trees to run a tick through different context, like a preview, without disrupting agent state
    public override bool Plugged
    {
        get { return m_Plugged; }
        set { m_Plugged = value; }
    }

    /// <summary>
    /// Records which node is being ticked and clears any active reference tree. If this tree
    /// registered with the debugger, it then pushes the new state there.
    /// </summary>
    private void SetActiveComponent(int id)
    {
        ActiveComponent = id;

        ActiveReferenceTree = null;

        if (ActiveReferenceTree != null && ActiveReferenceTree.ID == 0) // If the active reference is dynamic and not in an effective tick anymore, unregister it from the debugger
            Behave.Debugger.Debugging.RegisterReferenceTree(ActiveReferenceTree);

        if (m_DidRegisterDebug)
            Behave.Debugger.Debugging.Update(this);
    }

    /// Ticks this tree
    public override BehaveResult Tick(IAgent agent, Tree sender, object data)
    {
        // TickActive stays true for the whole evaluation, so a Reset triggered from inside a task
        // is deferred rather than clearing node state mid-tick.
        TickActive = true;
        ActiveAgent = agent;
        ActiveData = data;
        LastTickTime = Resources.Time;
        BehaveResult result = Tick3(sender);
        ActiveData = null;
        ActiveAgent = null;
        TickActive = false;

        // The deferred reset runs only after TickActive is cleared, so it actually executes. The
        // result computed before the reset is still the one returned.
        if (ResetRequest) Reset(agent, sender, data);

        return result;
    }

    /// Resets this tree
    public override void Reset(IAgent agent, Tree sender, object data)
    {
        // A reset during a tick only sets a flag; Tick performs it afterwards.
        if (TickActive) { ResetRequest = true; return; }
        ResetRequest = false;

        ActiveAgent = agent;
        ActiveData = data;

        // Reset3 cascades to all three task nodes. Each node forwards the reset to its agent only
        // if it was ticked since its last reset.
        Reset3(sender);

        ActiveData = null;
        ActiveAgent = null;
        LastTickedAction = 61;
        LastTicked = 61;
        LastTickedDecorator = 62;
        ActiveContext = 22;
    }

    public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter)
    {
        // Success as the default matters. If init is requested but there is no init forward and
        // the agent is not the blueprint type, the init step is skipped and the tick goes ahead.
        BehaveResult result = BehaveResult.Success;

        ActiveID = id;
        TickInit = init;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;

        switch(id)
        {
            case 51: // Tasks.ResetFaceDirectionAction
                if (init)
                {
                    if(AIFResetFaceDirection != null) result = AIFResetFaceDirection(sender);
                    else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).InitResetFaceDirectionAction(sender);
                    // A failed init skips the tick step, and this call returns Failure.
                    if (result == BehaveResult.Failure) break;
                }
                // Precedence for the tick step: the tick forward first, then the typed blueprint
                // method, then the agent's generic Tick.
                if (ATFResetFaceDirection != null) result = ATFResetFaceDirection(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).TickResetFaceDirectionAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            case 52: // Tasks.RetractArmsAction
                if (init)
                {
                    if(AIFRetractArms != null) result = AIFRetractArms(sender);
                    else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).InitRetractArmsAction(sender);
                    if (result == BehaveResult.Failure) break;
                }
                if (ATFRetractArms != null) result = ATFRetractArms(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).TickRetractArmsAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            case 56: // SetStateAttackFalseAction
                if (init)
                {
                    if(AIFSetStateAttackFalse != null) result = AIFSetStateAttackFalse(sender);
                    else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).InitSetStateAttackFalseAction(sender);
                    if (result == BehaveResult.Failure) break;
                }
                if (ATFSetStateAttackFalse != null) result = ATFSetStateAttackFalse(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) result = (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).TickSetStateAttackFalseAction(sender);
                else result = sender.ActiveAgent.Tick(sender);
                break;
            // An unknown ID logs an error and yields Failure. The override check below still runs
            // afterwards.
            default: Resources.LogError("Tree evaluation error: Invalid ID: " + id); result = BehaveResult.Failure; break;
        }

        // The active fields are cleared after dispatch, so they describe a task only while its
        // call is running.
        ActiveID = 61;
        ActiveStringParameter = string.Empty;
        ActiveFloatParameter = 0.0f;

        // A debugger override replaces the result after the task has already run, so the task's
        // side effects still happen. For example, a Running task overridden to Success is treated
        // by its node as finished.
        if(BLAIPlayerBehavior.IsAction(id))
        {
            string tag = ((BLAIPlayerBehavior.ActionType)id).ToString();
            if(Behave.Debugger.Debugging.HasOverride(sender, tag))
                result = Behave.Debugger.Debugging.GetOverride(sender, tag);
        }

        return result;
    }

    public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
    {
        ActiveID = id;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;

        // There is no default case, so an unknown ID only sets and then clears the active fields.
        switch(id)
        {
            case 51: // Task<ResetFaceDirectionAction>
                if (ARFResetFaceDirection != null) ARFResetFaceDirection(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).ResetResetFaceDirectionAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
            case 52: // Task<RetractArmsAction>
                if (ARFRetractArms != null) ARFRetractArms(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).ResetRetractArmsAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
            case 56: // Task<SetStateAttackFalseAction>
                if (ARFSetStateAttackFalse != null) ARFSetStateAttackFalse(sender);
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) (sender.ActiveAgent as BAAIPlayerBehavior_AIPlayerBotBlueprint).ResetSetStateAttackFalseAction(sender);
                else sender.ActiveAgent.Reset(sender);
                break;
        }

        ActiveID = 61;
        ActiveStringParameter = string.Empty;
        ActiveFloatParameter = 0.0f;
    }

    // Registration methods for attached asset pairs.

    public override bool SetInitForward(int id, TickForward forward)
    {
        // Returns false and stores nothing for any ID other than 51, 52 or 56. The same rule holds
        // for the other two setters.
        switch(id)
        {
            case 51: AIFResetFaceDirection = forward; break; // Tasks.ResetFaceDirectionAction
            case 52: AIFRetractArms = forward; break; // Tasks.RetractArmsAction
            case 56: AIFSetStateAttackFalse = forward; break; // SetStateAttackFalseAction
            default: return false;
        }

        return true;
    }

    public override bool SetTickForward(int id, TickForward forward)
    {
        switch(id)
        {
            case 51: ATFResetFaceDirection = forward; break; // Tasks.ResetFaceDirectionAction
            case 52: ATFRetractArms = forward; break; // Tasks.RetractArmsAction
            case 56: ATFSetStateAttackFalse = forward; break; // SetStateAttackFalseAction
            default: return false;
        }

        return true;
    }

    public override bool SetResetForward(int id, ResetForward forward)
    {
        switch(id)
        {
            case 51: ARFResetFaceDirection = forward; break; // Tasks.ResetFaceDirectionAction
            case 52: ARFRetractArms = forward; break; // Tasks.RetractArmsAction
            case 56: ARFSetStateAttackFalse = forward; break; // SetStateAttackFalseAction
            default: return false;
        }

        return true;
    }

    public override void ResetForwards(object target)
    {
        // Each of the nine forward fields is passed by reference to Resources.ClearDelegate
        // together with the target.
        Resources.ClearDelegate(ref AIFResetFaceDirection, target);
        Resources.ClearDelegate(ref ATFResetFaceDirection, target);
        Resources.ClearDelegate(ref ARFResetFaceDirection, target);

        Resources.ClearDelegate(ref AIFRetractArms, target);
        Resources.ClearDelegate(ref ATFRetractArms, target);
        Resources.ClearDelegate(ref ARFRetractArms, target);

        Resources.ClearDelegate(ref AIFSetStateAttackFalse, target);
        Resources.ClearDelegate(ref ATFSetStateAttackFalse, target);
        Resources.ClearDelegate(ref ARFSetStateAttackFalse, target);
    }

    public override void ReflectForwards(object target)
    {
        // A null target leaves the forwards untouched. Each task ID is paired with the action name
        // that the base overload looks up.
        if (target != null)
        {
            // Task pairings
            ReflectForwards(target, 51, "ResetFaceDirectionAction"); // Tasks.ResetFaceDirectionAction
            ReflectForwards(target, 52, "RetractArmsAction"); // Tasks.RetractArmsAction
            ReflectForwards(target, 56, "SetStateAttackFalseAction"); // SetStateAttackFalseAction
        }
    }

    // Node and resume points

    private bool init0 = true;
    /// <summary>
    /// rst0 marks that node 0 has been ticked since its last reset, which Reset0 checks before
    /// doing anything.
    /// </summary>
    private bool rst0;
    private BehaveResult Tick0(Tree sender)
    {
        rst0 = true;
        SetActiveComponent(0);
        // When the debugger asks to break here, the sender is unplugged. If it was plugged before,
        // the node returns Running without ticking its task this time. If it was already
        // unplugged, the tick carries on.
        if (Behave.Debugger.Debugging.ShouldBreak(this, 0))
        {
            bool plugged = sender.Plugged;
            sender.Plugged = false;
            if (plugged) // Assets aren't allowed to run slower or faster if not plugged. The purpose of Plugged flag is to allow unticking without affecting agent state of deterministic behavior.
                return BehaveResult.Running;
        }


        // Run task type SetStateAttackFalseAction
        // Task ID 56
        // SetStateAttackFalseAction
        // Description: Sets attack state to false during attack end.

        BehaveResult __SetStateAttackFalseAction = sender.TickAgent(56, init0, sender, string.Empty, 0.0f); sender.LastTickedAction = 56; sender.LastTicked = 56; init0 = __SetStateAttackFalseAction != BehaveResult.Running;
        switch (__SetStateAttackFalseAction)
        {
            // Either finished result resets the node, so the agent's reset runs and rst0 is
            // cleared before returning.
            case BehaveResult.Success: Reset0(sender); return BehaveResult.Success;
            case BehaveResult.Failure: Reset0(sender); return BehaveResult.Failure;
        }

        return BehaveResult.Running;
    }

    private void Reset0(Tree sender)
    {
        // Skips the reset when the node has not ticked since its last reset, so the agent is never
        // reset for a task it did not start.
        if(rst0 == false) return;
        init0 = true;
        sender.ResetAgent(56, sender, string.Empty, 0.0f); // Task SetStateAttackFalseAction

        rst0 = false;
    }


    private bool init1 = true;
    private bool rst1;
    /// <summary>
    /// Same pattern as Tick0, applied to task 52 and the flags init1 and rst1.
    /// </summary>
    private BehaveResult Tick1(Tree sender)
    {
        rst1 = true;
        SetActiveComponent(1);
        if (Behave.Debugger.Debugging.ShouldBreak(this, 1))
        {
            bool plugged = sender.Plugged;
            sender.Plugged = false;
            if (plugged) // Assets aren't allowed to run slower or faster if not plugged. The purpose of Plugged flag is to allow unticking without affecting agent state of deterministic behavior.
                return BehaveResult.Running;
        }


        // Run task type Tasks.RetractArmsAction
        // Task ID 52
        // RetractArmsAction
        // Description: Retracts arms to the original state.

        BehaveResult __RetractArmsAction = sender.TickAgent(52, init1, sender, string.Empty, 0.0f); sender.LastTickedAction = 52; sender.LastTicked = 52; init1 = __RetractArmsAction != BehaveResult.Running;
        switch (__RetractArmsAction)
        {
            case BehaveResult.Success: Reset1(sender); return BehaveResult.Success;
            case BehaveResult.Failure: Reset1(sender); return BehaveResult.Failure;
        }

        return BehaveResult.Running;
    }

    private void Reset1(Tree sender)
    {
        if(rst1 == false) return;
        init1 = true;
        sender.ResetAgent(52, sender, string.Empty, 0.0f); // Task Tasks.RetractArmsAction

        rst1 = false;
    }

    private bool init2 = true;
    private bool rst2;
    /// <summary>
    /// Same pattern as Tick0, applied to task 51 and the flags init2 and rst2.
    /// </summary>
    private BehaveResult Tick2(Tree sender)
    {
        rst2 = true;
        SetActiveComponent(2);
        if (Behave.Debugger.Debugging.ShouldBreak(this, 2))
        {
            bool plugged = sender.Plugged;
            sender.Plugged = false;
            if (plugged) // Assets aren't allowed to run slower or faster if not plugged. The purpose of Plugged flag is to allow unticking without affecting agent state of deterministic behavior.
                return BehaveResult.Running;
        }


        // Run task type Tasks.ResetFaceDirectionAction
        // Task ID 51
        // ResetFaceDirectionAction
        // Description: Sets character face direction to original face direction.

        BehaveResult __ResetFaceDirectionAction = sender.TickAgent(51, init2, sender, string.Empty, 0.0f); sender.LastTickedAction = 51; sender.LastTicked = 51; init2 = __ResetFaceDirectionAction != BehaveResult.Running;
        switch (__ResetFaceDirectionAction)
        {
            case BehaveResult.Success: Reset2(sender); return BehaveResult.Success;
            case BehaveResult.Failure: Reset2(sender); return BehaveResult.Failure;
        }

        return BehaveResult.Running;
    }

    private void Reset2(Tree sender)
    {
        if(rst2 == false) return;
        init2 = true;
        sender.ResetAgent(51, sender, string.Empty, 0.0f); // Task Tasks.ResetFaceDirectionAction

        rst2 = false;
    }
    // Sequence (ID: 3)
    private int idx3;
    /// <summary>
    /// rst3 marks that the sequence has been ticked since its last reset.
    /// </summary>
    private bool rst3;
    private BehaveResult Tick3(Tree sender)
    {
        rst3 = true;
        SetActiveComponent(3);
        if (Behave.Debugger.Debugging.ShouldBreak(this, 3))
        {
            bool plugged = sender.Plugged;
            sender.Plugged = false;
            if (plugged) // Assets aren't allowed to run slower or faster if not plugged. The purpose of Plugged flag is to allow unticking without affecting agent state of deterministic behavior.
                return BehaveResult.Running;
        }

        BehaveResult __result;
        // idx3 is the current child, kept across ticks so that a Running child resumes on the next
        // tick.
        switch(idx3)
        {
            case 0: __result = Tick0(sender); break;
            case 1: __result = Tick1(sender); break;
            case 2: __result = Tick2(sender); break;
            // An index past the last child resets the sequence and reports Success.
            default: Reset3(sender); return BehaveResult.Success;
        }

        switch (__result)
        {
            case BehaveResult.Success:
                // Example: tick one runs child 0, which succeeds, so idx3 becomes 1. The sequence
                // then recurses into child 1, which also succeeds, so idx3 becomes 2 and the tick
                // returns Running. Tick two runs child 2; on success idx3 becomes 3, the sequence
                // resets and the tick returns Success.
                ++idx3;
                if(idx3 >= 3) { Reset3(sender); return BehaveResult.Success; }
                else {
                    // Only the first child's success chains into the next child within the same
                    // tick. The second child's success returns Running, so the third child starts
                    // on the next tick.
                    if(idx3-1 == 0) return Tick3(sender);
                    return BehaveResult.Running;
                }
            // Any child failure fails the whole sequence and rewinds it to the first child.
            case BehaveResult.Failure: Reset3(sender); return BehaveResult.Failure;
        }

        return BehaveResult.Running;
    }

    private void Reset3(Tree sender)
    {
        if(rst3 == false) return;
        // Rewinds to the first child and resets every child node. A child that was not ticked
        // since its last reset returns early through its own guard.
        idx3 = 0;
        Reset0(sender);
        Reset1(sender);
        Reset2(sender);
        rst3 = false;
    }
}
