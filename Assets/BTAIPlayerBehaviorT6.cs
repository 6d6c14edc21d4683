/*
 * Runs a four-step sequence of agent actions: action 29 first, then 26, then 39, then 44. Each
 * step must succeed before the next one starts. Tick stores the agent and data, then runs Tick4,
 * the sequence node, which hands control to Tick0–Tick3 according to idx4. Each of those calls
 * TickAgent with an action id. TickAgent uses a forward delegate if one is set, otherwise the
 * typed blueprint agent's method, otherwise the agent's generic Tick. A reset requested while a
 * tick is in progress is deferred until that tick has finished.
 */
using Behave.Runtime;
using Behave.Debugger;
using Tree = Behave.Runtime.Tree;

public class BTAIPlayerBehaviorT6 : Tree
{
  /// <summary>
  /// Set to true only by the three-argument constructor; instances built with the parameterless
  /// constructor keep it false, so SetActiveComponent never pushes debugger updates for them.
  /// </summary>
  private bool m_DidRegisterDebug;
  /// <summary>
  /// Each action id has three delegate slots, filled by SetInitForward, SetTickForward and
  /// SetResetForward or by ReflectForwards. A non-null slot takes precedence over the typed agent
  /// methods in TickAgent and ResetAgent.
  /// </summary>
  private TickForward AIFCanEvade;
  private TickForward ATFCanEvade;
  private ResetForward ARFCanEvade;
  private TickForward AIFCheckIncomingWeapon;
  private TickForward ATFCheckIncomingWeapon;
  private ResetForward ARFCheckIncomingWeapon;
  private TickForward AIFEvade;
  private TickForward ATFEvade;
  private ResetForward ARFEvade;
  private TickForward AIFIsEvadeRunning;
  private TickForward ATFIsEvadeRunning;
  private ResetForward ARFIsEvadeRunning;
  /// <summary>
  /// rstN becomes true when the matching TickN runs and false again after ResetN. ResetN does
  /// nothing while its flag is false, so a node that has not been ticked since its last reset is
  /// not reset a second time.
  /// </summary>
  private bool rst0;
  private bool rst1;
  private bool rst2;
  private bool rst3;
  /// <summary>
  /// Index of the sequence child currently being run (0–3); it persists between ticks, so a child
  /// that returned Running is resumed on the next tick.
  /// </summary>
  private int idx4;
  private bool rst4;

  /// <summary>
  /// Registers with the debugger before base.Init and sets the same active and last-ticked values
  /// that Reset later restores; if reflectAgent is true, forwards are then bound from the agent by
  /// reflection.
  /// </summary>
  internal BTAIPlayerBehaviorT6(IAgent agent, ICollection collection, bool reflectAgent)
    {
      Core.Init();
      base.ActiveCollection = collection;
      base.ActiveContext = 22;
      base.LastTickedAction = 61;
      base.LastTicked = 61;
      base.ActiveID = 61;
      base.LastTickedDecorator = 62;
      ActiveComponent = -1;
      base.TickInit = false;
      base.TickActive = false;
      Debugging.Register(this, agent);
      m_DidRegisterDebug = true;
      base.Init(agent);
      if (reflectAgent)
        {
          ReflectForwards(agent);
        }
    }

  /// <summary>
  /// Agents of unknown type get their forward delegates bound by reflection.
  /// </summary>
  internal BTAIPlayerBehaviorT6(IAgent agent, ICollection collection) : this(agent, collection, true)
    {
    }

  /// <summary>
  /// Skips reflection because, when no forward is set, TickAgent and ResetAgent call this agent
  /// type's methods directly.
  /// </summary>
  internal BTAIPlayerBehaviorT6(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection) : this(agent, collection, false)
    {
    }

  /// <summary>
  /// Tick0–Tick4 set sender.Plugged to false when a debugger breakpoint is hit.
  /// </summary>
  private bool m_Plugged = true;
  /// <summary>
  /// Float parameter passed to action 26 by Tick1 and Reset1; Reset puts it back to 1.
  /// </summary>
  public float c1p0 = 1f;
  /// <summary>
  /// initN is true when the next TickAgent call for that child is its first call in this run, so it
  /// goes through the init step. It stays false only while the child keeps returning Running.
  /// </summary>
  private bool init0 = true;
  private bool init1 = true;
  private bool init2 = true;
  private bool init3 = true;

  /// <summary>
  /// Initializes only Core; no agent, debugger registration or forward binding happens here.
  /// </summary>
  internal BTAIPlayerBehaviorT6()
    {
      Core.Init();
    }

  /// <summary>
  /// The four action ids this tree handles, matching the cases in TickAgent, ResetAgent and the
  /// SetXForward methods.
  /// </summary>
  private static int[] sa = new int[] { 26, 29, 39, 44 };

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
      get { return 1f; }
    }

  public override string Name
    {
      get { return "Character/Player/BasicBehavior/Evade"; }
    }

  public override string ToString()
    {
      return Name;
    }

  public override int DataSize
    {
      get { return 62; }
    }

  /// <summary>
  /// Unregisters from the debugger, including instances that were never registered through the
  /// three-argument constructor.
  /// </summary>
  ~BTAIPlayerBehaviorT6()
    {
      Debugging.Unregister(this);
    }

  public override bool DebugAvailable
    {
      get { return true; }
    }

  public override byte[] AssetData
    {
      // The tree is identified to BLAIPlayerBehavior.TreeAssetData by index 6.
      get { return BLAIPlayerBehavior.TreeAssetData(6, this); }
    }

  public override bool Plugged
    {
      get { return m_Plugged; }
      set { m_Plugged = value; }
    }

  /// <summary>
  /// Records which node (0–4) is being evaluated and, only if this instance registered with the
  /// debugger, sends the debugger an update.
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
  /// TickActive brackets the evaluation so that any Reset called during Tick4 only sets
  /// ResetRequest. Once the agent and data have been cleared, the deferred reset runs with the same
  /// agent, sender and data.
  /// </summary>
  public override BehaveResult Tick(IAgent agent, Tree sender, object data)
    {
      base.TickActive = true;
      base.ActiveAgent = agent;
      base.ActiveData = data;
      base.LastTickTime = Resources.Time;
      BehaveResult result = Tick4(sender);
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
  /// When called during a tick, it only sets a flag that Tick acts on afterwards. Otherwise it
  /// resets the whole sequence through Reset4, then restores the bookkeeping values and c1p0.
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
      Reset4(sender);
      base.ActiveData = null;
      base.ActiveAgent = null;
      base.LastTickedAction = 61;
      base.LastTicked = 61;
      base.LastTickedDecorator = 62;
      base.ActiveContext = 22;
      c1p0 = 1f;
    }

  /// <summary>
  /// For each known id, the init step runs when init is true, followed by the tick step. Example:
  /// id 39 with init true calls AIFEvade or InitEvadeAction. If that returns Failure, the tick step
  /// is skipped; otherwise ATFEvade, TickEvadeAction or the agent's generic Tick runs. If there is
  /// no init forward and the agent is not the blueprint type, result keeps its initial Success and
  /// the init step passes.
  /// </summary>
  public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter)
    {
      BehaveResult result = BehaveResult.Success;
      base.ActiveID = id;
      base.TickInit = init;
      base.ActiveStringParameter = stringParameter;
      base.ActiveFloatParameter = floatParameter;
      switch (id)
        {
          case 26:
            if (init)
              {
                if (AIFCanEvade != null)
                  {
                    result = AIFCanEvade(sender);
                  }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                  {
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCanEvadeAction(sender);
                  }
                // A Failure here skips the tick step, but the break still falls through to the
                // cleanup and the debugger override check below.
                if (result == BehaveResult.Failure)
                  {
                    break;
                  }
              }
            if (ATFCanEvade != null)
              {
                result = ATFCanEvade(sender);
              }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
              {
                result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCanEvadeAction(sender);
              }
            else
              {
                // Fallback for agents that are neither bound by forwards nor of the blueprint
                // type.
                result = sender.ActiveAgent.Tick(sender);
              }
            break;
          case 29:
            if (init)
              {
                if (AIFCheckIncomingWeapon != null)
                  {
                    result = AIFCheckIncomingWeapon(sender);
                  }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                  {
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitCheckIncomingWeaponAction(sender);
                  }
                if (result == BehaveResult.Failure)
                  {
                    break;
                  }
              }
            if (ATFCheckIncomingWeapon != null)
              {
                result = ATFCheckIncomingWeapon(sender);
              }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
              {
                result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickCheckIncomingWeaponAction(sender);
              }
            else
              {
                result = sender.ActiveAgent.Tick(sender);
              }
            break;
          case 39:
            if (init)
              {
                if (AIFEvade != null)
                  {
                    result = AIFEvade(sender);
                  }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                  {
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitEvadeAction(sender);
                  }
                if (result == BehaveResult.Failure)
                  {
                    break;
                  }
              }
            if (ATFEvade != null)
              {
                result = ATFEvade(sender);
              }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
              {
                result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickEvadeAction(sender);
              }
            else
              {
                result = sender.ActiveAgent.Tick(sender);
              }
            break;
          case 44:
            if (init)
              {
                if (AIFIsEvadeRunning != null)
                  {
                    result = AIFIsEvadeRunning(sender);
                  }
                else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
                  {
                    result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitIsEvadeRunningAction(sender);
                  }
                if (result == BehaveResult.Failure)
                  {
                    break;
                  }
              }
            if (ATFIsEvadeRunning != null)
              {
                result = ATFIsEvadeRunning(sender);
              }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
              {
                result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickIsEvadeRunningAction(sender);
              }
            else
              {
                result = sender.ActiveAgent.Tick(sender);
              }
            break;
          default:
            // Unknown ids are logged and reported as Failure instead of throwing.
            Resources.LogError("Tree evaluation error: Invalid ID: " + id, new object[0]);
            result = BehaveResult.Failure;
            break;
        }
      // Active id and parameters are returned to their idle values after every action call,
      // whatever the result.
      base.ActiveID = 61;
      base.ActiveStringParameter = string.Empty;
      base.ActiveFloatParameter = 0f;
      // For ids that are actions, a debugger override registered under the action's enum name
      // replaces whatever result the agent returned.
      if (BLAIPlayerBehavior.IsAction(id))
        {
          string actionName = ((BLAIPlayerBehavior.ActionType)id).ToString();
          if (Debugging.HasOverride(sender, actionName))
            {
              result = Debugging.GetOverride(sender, actionName);
            }
        }
      return result;
    }

  /// <summary>
  /// Uses the same three-level precedence as TickAgent: forward delegate, then typed blueprint
  /// method, then the agent's generic Reset. Unknown ids have no case and are ignored without
  /// logging.
  /// </summary>
  public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
    {
      base.ActiveID = id;
      base.ActiveStringParameter = stringParameter;
      base.ActiveFloatParameter = floatParameter;
      switch (id)
        {
          case 26:
            if (ARFCanEvade != null)
              {
                ARFCanEvade(sender);
              }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
              {
                ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCanEvadeAction(sender);
              }
            else
              {
                sender.ActiveAgent.Reset(sender);
              }
            break;
          case 29:
            if (ARFCheckIncomingWeapon != null)
              {
                ARFCheckIncomingWeapon(sender);
              }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
              {
                ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetCheckIncomingWeaponAction(sender);
              }
            else
              {
                sender.ActiveAgent.Reset(sender);
              }
            break;
          case 39:
            if (ARFEvade != null)
              {
                ARFEvade(sender);
              }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
              {
                ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetEvadeAction(sender);
              }
            else
              {
                sender.ActiveAgent.Reset(sender);
              }
            break;
          case 44:
            if (ARFIsEvadeRunning != null)
              {
                ARFIsEvadeRunning(sender);
              }
            else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
              {
                ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetIsEvadeRunningAction(sender);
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
  /// Stores the delegate and returns true for the four supported ids; any other id returns false
  /// and nothing is stored. The two methods below follow the same rule.
  /// </summary>
  public override bool SetInitForward(int id, TickForward forward)
    {
      switch (id)
        {
          case 26:
            AIFCanEvade = forward;
            break;
          case 29:
            AIFCheckIncomingWeapon = forward;
            break;
          case 39:
            AIFEvade = forward;
            break;
          case 44:
            AIFIsEvadeRunning = forward;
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
          case 26:
            ATFCanEvade = forward;
            break;
          case 29:
            ATFCheckIncomingWeapon = forward;
            break;
          case 39:
            ATFEvade = forward;
            break;
          case 44:
            ATFIsEvadeRunning = forward;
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
          case 26:
            ARFCanEvade = forward;
            break;
          case 29:
            ARFCheckIncomingWeapon = forward;
            break;
          case 39:
            ARFEvade = forward;
            break;
          case 44:
            ARFIsEvadeRunning = forward;
            break;
          default:
            return false;
        }
      return true;
    }

  /// <summary>
  /// Passes each of the twelve delegate fields by reference to Resources.ClearDelegate along with
  /// target.
  /// </summary>
  public override void ResetForwards(object target)
    {
      Resources.ClearDelegate<TickForward>(ref AIFCanEvade, target);
      Resources.ClearDelegate<TickForward>(ref ATFCanEvade, target);
      Resources.ClearDelegate<ResetForward>(ref ARFCanEvade, target);
      Resources.ClearDelegate<TickForward>(ref AIFCheckIncomingWeapon, target);
      Resources.ClearDelegate<TickForward>(ref ATFCheckIncomingWeapon, target);
      Resources.ClearDelegate<ResetForward>(ref ARFCheckIncomingWeapon, target);
      Resources.ClearDelegate<TickForward>(ref AIFEvade, target);
      Resources.ClearDelegate<TickForward>(ref ATFEvade, target);
      Resources.ClearDelegate<ResetForward>(ref ARFEvade, target);
      Resources.ClearDelegate<TickForward>(ref AIFIsEvadeRunning, target);
      Resources.ClearDelegate<TickForward>(ref ATFIsEvadeRunning, target);
      Resources.ClearDelegate<ResetForward>(ref ARFIsEvadeRunning, target);
    }

  /// <summary>
  /// Binds init, tick and reset forwards for each action id by the given method-name suffix; a null
  /// target binds nothing.
  /// </summary>
  public override void ReflectForwards(object target)
    {
      if (target != null)
        {
          base.ReflectForwards(target, 26, "CanEvadeAction");
          base.ReflectForwards(target, 29, "CheckIncomingWeaponAction");
          base.ReflectForwards(target, 39, "EvadeAction");
          base.ReflectForwards(target, 44, "IsEvadeRunningAction");
        }
    }

  /// <summary>
  /// Leaf node for action 29 and the first step of the sequence.
  /// </summary>
  private BehaveResult Tick0(Tree sender)
    {
      rst0 = true;
      SetActiveComponent(0);
      // With a breakpoint set, the first hit unplugs the sender and returns Running without
      // ticking. If the sender was already unplugged, evaluation goes on as normal.
      if (Debugging.ShouldBreak(this, 0))
        {
          bool wasPlugged = sender.Plugged;
          sender.Plugged = false;
          if (wasPlugged)
            {
              return BehaveResult.Running;
            }
        }
      BehaveResult result = sender.TickAgent(29, init0, sender, string.Empty, 0f);
      sender.LastTickedAction = 29;
      sender.LastTicked = 29;
      // While Running, later ticks skip the init step. Success or Failure resets the node below,
      // which sets init0 back to true for the next run.
      init0 = result != BehaveResult.Running;
      switch (result)
        {
          case BehaveResult.Success:
            Reset0(sender);
            return BehaveResult.Success;
          case BehaveResult.Failure:
            Reset0(sender);
            return BehaveResult.Failure;
          default:
            return BehaveResult.Running;
        }
    }

  /// <summary>
  /// Resets action 29 only if Tick0 has run since the last reset.
  /// </summary>
  private void Reset0(Tree sender)
    {
      if (!rst0)
        {
          return;
        }
      init0 = true;
      sender.ResetAgent(29, sender, string.Empty, 0f);
      rst0 = false;
    }

  /// <summary>
  /// Leaf node for action 26, the second step; unlike the other leaves, it passes c1p0 as the float
  /// parameter.
  /// </summary>
  private BehaveResult Tick1(Tree sender)
    {
      rst1 = true;
      SetActiveComponent(1);
      if (Debugging.ShouldBreak(this, 1))
        {
          bool wasPlugged = sender.Plugged;
          sender.Plugged = false;
          if (wasPlugged)
            {
              return BehaveResult.Running;
            }
        }
      BehaveResult result = sender.TickAgent(26, init1, sender, string.Empty, c1p0);
      sender.LastTickedAction = 26;
      sender.LastTicked = 26;
      init1 = result != BehaveResult.Running;
      switch (result)
        {
          case BehaveResult.Success:
            Reset1(sender);
            return BehaveResult.Success;
          case BehaveResult.Failure:
            Reset1(sender);
            return BehaveResult.Failure;
          default:
            return BehaveResult.Running;
        }
    }

  private void Reset1(Tree sender)
    {
      if (!rst1)
        {
          return;
        }
      init1 = true;
      sender.ResetAgent(26, sender, string.Empty, c1p0);
      rst1 = false;
    }

  /// <summary>
  /// Leaf node for action 39, the third step, with the same break, init and reset handling as
  /// Tick0.
  /// </summary>
  private BehaveResult Tick2(Tree sender)
    {
      rst2 = true;
      SetActiveComponent(2);
      if (Debugging.ShouldBreak(this, 2))
        {
          bool wasPlugged = sender.Plugged;
          sender.Plugged = false;
          if (wasPlugged)
            {
              return BehaveResult.Running;
            }
        }
      BehaveResult result = sender.TickAgent(39, init2, sender, string.Empty, 0f);
      sender.LastTickedAction = 39;
      sender.LastTicked = 39;
      init2 = result != BehaveResult.Running;
      switch (result)
        {
          case BehaveResult.Success:
            Reset2(sender);
            return BehaveResult.Success;
          case BehaveResult.Failure:
            Reset2(sender);
            return BehaveResult.Failure;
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
      sender.ResetAgent(39, sender, string.Empty, 0f);
      rst2 = false;
    }

  /// <summary>
  /// Leaf node for action 44, the last step of the sequence.
  /// </summary>
  private BehaveResult Tick3(Tree sender)
    {
      rst3 = true;
      SetActiveComponent(3);
      if (Debugging.ShouldBreak(this, 3))
        {
          bool wasPlugged = sender.Plugged;
          sender.Plugged = false;
          if (wasPlugged)
            {
              return BehaveResult.Running;
            }
        }
      BehaveResult result = sender.TickAgent(44, init3, sender, string.Empty, 0f);
      sender.LastTickedAction = 44;
      sender.LastTicked = 44;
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
        {
          return;
        }
      init3 = true;
      sender.ResetAgent(44, sender, string.Empty, 0f);
      rst3 = false;
    }

  /// <summary>
  /// Sequence node. Example: idx4 is 0, Tick0 succeeds, so idx4 becomes 1 and Tick4 recurses into
  /// Tick1. If Tick1 returns Running, Running goes up and the next tick resumes at Tick1. When all
  /// four children succeed, idx4 reaches 4, the sequence resets and returns Success. Any Failure
  /// resets the sequence and returns Failure.
  /// </summary>
  private BehaveResult Tick4(Tree sender)
    {
      rst4 = true;
      SetActiveComponent(4);
      if (Debugging.ShouldBreak(this, 4))
        {
          bool wasPlugged = sender.Plugged;
          sender.Plugged = false;
          if (wasPlugged)
            {
              return BehaveResult.Running;
            }
        }
      BehaveResult result;
      switch (idx4)
        {
          case 0:
            result = Tick0(sender);
            break;
          case 1:
            result = Tick1(sender);
            break;
          case 2:
            result = Tick2(sender);
            break;
          case 3:
            result = Tick3(sender);
            break;
          // An idx4 outside 0–3 resets the sequence and reports Success without ticking any child.
          default:
            Reset4(sender);
            return BehaveResult.Success;
        }
      switch (result)
        {
          case BehaveResult.Success:
            idx4 = idx4 + 1;
            if (idx4 >= 4)
              {
                Reset4(sender);
                return BehaveResult.Success;
              }
            // The recursion runs the next child in the same tick, so one tick can advance through
            // several children that succeed at once; the depth is at most four.
            return Tick4(sender);
          case BehaveResult.Failure:
            Reset4(sender);
            return BehaveResult.Failure;
          default:
            return BehaveResult.Running;
        }
    }

  /// <summary>
  /// Rewinds the sequence to its first child and resets every child. Children that have not been
  /// ticked since their last reset skip their own reset through their rst flags.
  /// </summary>
  private void Reset4(Tree sender)
    {
      if (!rst4)
        {
          return;
        }
      idx4 = 0;
      Reset0(sender);
      Reset1(sender);
      Reset2(sender);
      Reset3(sender);
      rst4 = false;
    }
}
