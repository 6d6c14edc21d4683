/*
 * Runs a two-step sequence for one agent: each call to Tick advances the sequence node, which
 * ticks the CheckStatePunching action until it finishes and then, on a later tick, the
 * StartPunching action. The sequence succeeds once both succeed and fails as soon as either fails.
 * TickAgent and ResetAgent carry out the actions, preferring forward delegates set through the
 * SetForward methods or reflection, then the blueprint agent's typed methods. The init, rst and
 * idx fields carry progress between ticks, and the Reset methods rewind them. Debugger hooks can
 * pause a node for a tick or override an action's result.
 */
using System;
using System.Collections.Generic;

using Behave.Runtime;
using Behave;
using Behave.Debugger;

public class BTAIPlayerBehaviorT2 : Tree
{
  /// <summary>
  /// Set only by the three-argument constructor after debugger registration; while false,
  /// SetActiveComponent skips Debugging.Update.
  /// </summary>
  private Boolean m_DidRegisterDebug;

  /// <summary>
  /// Forward delegates for CheckStatePunching, assigned by SetInitForward, SetTickForward and
  /// SetResetForward: AIF is the init step, ATF the tick step and ARF the reset step. A null slot
  /// makes TickAgent or ResetAgent fall back to the agent.
  /// </summary>
  private TickForward AIFCheckStatePunching;
  private TickForward ATFCheckStatePunching;
  private ResetForward ARFCheckStatePunching;

  private TickForward AIFStartPunching;
  private TickForward ATFStartPunching;
  private ResetForward ARFStartPunching;

  /// <summary>
  /// True once the CheckStatePunching leaf has been ticked and not yet reset; Reset0 does nothing
  /// while it is false, so the action's reset runs at most once per run.
  /// </summary>
  private Boolean rst0 = false;

  private Boolean rst1 = false;

  /// <summary>
  /// Next sequence child: 0 is CheckStatePunching, 1 is StartPunching, and 2 means done; Reset2
  /// returns it to 0.
  /// </summary>
  private Int32 idx2 = 0;
  private Boolean rst2 = false;

  /// <summary>
  /// Puts the runtime state at Unknown and inactive, registers with the debugger, calls Init with
  /// the agent, and reflects forwards from it only when reflectAgent is true.
  /// </summary>
  internal BTAIPlayerBehaviorT2 (IAgent agent, ICollection collection, Boolean reflectAgent) : base ()
  {
    m_Plugged = true;
    init0 = true;

    init1 = true;

    Behave.Runtime.Core.Init ();
    ActiveCollection = collection;
    ActiveContext = (int) BLAIPlayerBehavior.ContextType.Unknown;
    this.LastTickedAction = (int) BLAIPlayerBehavior.ActionType.Unknown;
    this.LastTicked = this.LastTickedAction;
    this.ActiveID = this.LastTickedAction;
    this.LastTickedDecorator = (int) BLAIPlayerBehavior.DecoratorType.Unknown;

    this.ActiveComponent = -1;

    this.TickInit = this.TickActive = false;

    // Register with the debugger
    Debugging.Register (this, agent);

    m_DidRegisterDebug = true;

    Init (agent);

    if (reflectAgent)
    {
      this.ReflectForwards (agent);
    }
  }

  internal BTAIPlayerBehaviorT2 (IAgent agent, ICollection collection) : this (agent, collection, true)
  {
  }

  /// <summary>
  /// A blueprint agent skips reflection, because TickAgent and ResetAgent already call its typed
  /// methods when no forward is set.
  /// </summary>
  internal BTAIPlayerBehaviorT2 (BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection) : this ((IAgent) agent, collection, false)
  {
  }

  private Boolean m_Plugged = true;

  /// <summary>
  /// When true, the next tick of CheckStatePunching runs its init step first; init1 does the same
  /// for StartPunching.
  /// </summary>
  private Boolean init0 = true;

  private Boolean init1 = true;

  /// <summary>
  /// Initialises only the runtime core: no collection, agent or debugger registration is set up, so
  /// m_DidRegisterDebug stays false.
  /// </summary>
  internal BTAIPlayerBehaviorT2 () : base ()
  {
    Behave.Runtime.Core.Init ();
  }
  
  /// <summary>
  /// Action ids dispatched by TickAgent; SupportedActions hands out this one static array, so any
  /// change to it is seen by every instance.
  /// </summary>
  private static Int32[] sa = new Int32[] { (int) BLAIPlayerBehavior.ActionType.CheckStatePunching, (int) BLAIPlayerBehavior.ActionType.StartPunching };
  
  public override Type LibraryActions
  {
    get
    {
      return typeof (BLAIPlayerBehavior.ActionType);
    }
  }

  public override Int32[] SupportedActions
  {
    get
    {
      return sa;
    }
  }
  
  public override Single Frequency
  {
    get
    {
      return 1.0f;
    }
  }

  public override String Name
  {
    get
    {
      return "Character/Player/Attack/HitMeBabyOneMoreTime";
    }
  }

  public override String ToString ()
  {
    return this.Name;
  }

  public override Int32 DataSize
  {
    get
    {
      return 52;
    }
  }

  ~BTAIPlayerBehaviorT2 ()
  {
    Debugging.Unregister (this);
  }
  
  public override Boolean DebugAvailable
  {
    get
    {

      return true;

    }
  }
  
  public override Byte[] AssetData
  {
    get
    {
      return BLAIPlayerBehavior.TreeAssetData (2, this);
    }
  }

  public override Boolean Plugged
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
  /// Records the component being evaluated (0 and 1 the action leaves, 2 the sequence) and, once
  /// the tree has registered with the debugger, passes the update on.
  /// </summary>
  private void SetActiveComponent (Int32 id)
  {
    this.ActiveComponent = id;

    this.ActiveReferenceTree = null;

    if (this.ActiveReferenceTree != null && this.ActiveReferenceTree.ID == 0)
    {
      Debugging.RegisterReferenceTree (ActiveReferenceTree);
    }

    if (m_DidRegisterDebug)
    {
      Debugging.Update (this);
    }
  }

  /// <summary>
  /// Holds the agent and data on the tree only for the length of one evaluation, which runs the
  /// sequence through Tick2.
  /// </summary>
  public override BehaveResult Tick (IAgent agent, Tree sender, Object data)
  {
    this.TickActive = true;

    this.ActiveAgent = agent;
    this.ActiveData = data;
    this.LastTickTime = Resources.Time;

    BehaveResult rslt = Tick2 (sender);

    this.ActiveData = null;
    this.ActiveAgent = null;

    this.TickActive = false;

    // A Reset called mid-tick only set ResetRequest; it runs here, after TickActive is cleared, so
    // resetting never interleaves with evaluation.
    if (this.ResetRequest)
    {
      this.Reset (agent, sender, data);
    }

    return rslt;
  }

  public override void Reset (IAgent agent, Tree sender, Object data)
  {
    // When called during a tick, the reset is deferred until Tick finishes.
    if (this.TickActive)
    {
      this.ResetRequest = true;
      return;
    }

    this.ResetRequest = false;

    this.ActiveAgent = agent;
    this.ActiveData = data;

    Reset2 (sender);

    this.ActiveData = null;
    this.ActiveAgent = null;

    this.LastTickedAction = (int) BLAIPlayerBehavior.ActionType.Unknown;
    this.LastTicked = this.LastTickedAction;
    this.LastTickedDecorator = (int) BLAIPlayerBehavior.DecoratorType.Unknown;
    this.ActiveContext = (int) BLAIPlayerBehavior.ContextType.Unknown;
  }
  
  /// <summary>
  /// Runs one action by id: the init step when init is true, then the tick step, each taken from a
  /// forward delegate if one is set, else from the blueprint agent. ActiveID and the parameters are
  /// set for these handlers and cleared afterwards.
  /// </summary>
  public override BehaveResult TickAgent (Int32 id, Boolean init, Tree sender, String stringParameter, Single floatParameter)
  {
    BehaveResult rslt = BehaveResult.Success;

    this.ActiveID = id;
    this.TickInit = init;
    this.ActiveStringParameter = stringParameter;
    this.ActiveFloatParameter = floatParameter;

    String lcAction;
    
    switch (id)
    {
      // **************************************************************
      case (int) BLAIPlayerBehavior.ActionType.CheckStatePunching:
      {
        if (init)
        {
          if (AIFCheckStatePunching != null)
          {
            rslt = AIFCheckStatePunching (sender);
          }
          else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
          {
            rslt = ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).InitCheckStatePunchingAction (sender);
          }

          // A failed init returns Failure without running the tick step. With no init forward and
          // no blueprint agent, rslt keeps its Success default and the tick step still runs.
          if (rslt == BehaveResult.Failure)
          {
            break;
          }
        }

        // The tick step falls back from the forward delegate to the blueprint method to the
        // agent's generic Tick.
        if (ATFCheckStatePunching != null)
        {
          rslt = ATFCheckStatePunching (sender);
        }
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          rslt = ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).TickCheckStatePunchingAction (sender);
        }
        else
        {
          rslt =  sender.ActiveAgent.Tick (sender);
        }
      }
      break;
      // **************************************************************
      case (int) BLAIPlayerBehavior.ActionType.StartPunching:
      {
        if (init)
        {
          if (AIFStartPunching != null)
          {
            rslt = AIFStartPunching (sender);
          }
          else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
          {
            rslt = ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).InitStartPunchingAction (sender);
          }

          if (rslt == BehaveResult.Failure)
          {
            break;
          }
        }

        if (ATFStartPunching != null)
        {
          rslt = ATFStartPunching (sender);
        }
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          rslt = ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).TickStartPunchingAction (sender);
        }
        else
        {
          rslt =  sender.ActiveAgent.Tick (sender);
        }
      }
      break;
      // **************************************************************
      default:
        Resources.LogError ("Tree evaluation error: Invalid ID: " + id);
        rslt = BehaveResult.Failure;
        break;
    }

    this.ActiveID = (int) BLAIPlayerBehavior.ActionType.Unknown;
    this.ActiveStringParameter = String.Empty;
    this.ActiveFloatParameter = 0.0f;

    // Override tick
    if (BLAIPlayerBehavior.IsAction (id))
    {
      // A debugger override for this action's name replaces any handler result, including a failed
      // init.
      lcAction = ((BLAIPlayerBehavior.ActionType) id).ToString ();

      if (Debugging.HasOverride (sender, lcAction))
      {
        rslt = Debugging.GetOverride (sender, lcAction);
      }
    }

    return rslt;
  }
  
  /// <summary>
  /// Resets one action with the same fallback order as TickAgent; an unsupported id resets nothing
  /// but still clears ActiveID and the parameters.
  /// </summary>
  public override void ResetAgent (Int32 id, Tree sender, String stringParameter, Single floatParameter)
  {
    this.ActiveID = id;
    this.ActiveStringParameter = stringParameter;
    this.ActiveFloatParameter = floatParameter;
    switch (id)
    {
      // **************************************************************
      case (int) BLAIPlayerBehavior.ActionType.CheckStatePunching:
      {
        if (ARFCheckStatePunching != null)
        {
          ARFCheckStatePunching (sender);
        }
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).ResetCheckStatePunchingAction (sender);
        }
        else
        {
          sender.ActiveAgent.Reset (sender);
        }
      }
      break;
      // **************************************************************
      case (int) BLAIPlayerBehavior.ActionType.StartPunching:
      {
        if (ARFStartPunching != null)
        {
          ARFStartPunching (sender);
        }
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).ResetStartPunchingAction (sender);
        }
        else
        {
          sender.ActiveAgent.Reset (sender);
        }
      }
      break;
      // **************************************************************
    }

    this.ActiveID = (int) BLAIPlayerBehavior.ActionType.Unknown;
    this.ActiveStringParameter = String.Empty;
    this.ActiveFloatParameter = 0.0f;
  }

  /// <summary>
  /// Stores the forward and returns true only for a supported action id; any other id returns false
  /// and changes no slot. The tick and reset setters below follow the same rule.
  /// </summary>
  public override Boolean SetInitForward (Int32 id, TickForward forward)
  {
    switch (id) 
    {
      case (int) BLAIPlayerBehavior.ActionType.CheckStatePunching:
      {
        AIFCheckStatePunching = forward;
        break;
      }
      case (int) BLAIPlayerBehavior.ActionType.StartPunching:
      {
        AIFStartPunching = forward;
        break;
      }
      default:
      {
        return false;
      }
    }
    return true;
  }

  public override Boolean SetTickForward (Int32 id, TickForward forward)
  {
    switch (id) 
    {
      case (int) BLAIPlayerBehavior.ActionType.CheckStatePunching:
      {
        ATFCheckStatePunching = forward;
        break;
      }
      case (int) BLAIPlayerBehavior.ActionType.StartPunching:
      {
        ATFStartPunching = forward;
        break;
      }
      default:
      {
        return false;
      }
    }
    return true;
  }

  public override Boolean SetResetForward (Int32 id, ResetForward forward)
  {
    switch (id) 
    {
      case (int) BLAIPlayerBehavior.ActionType.CheckStatePunching:
      {
        ARFCheckStatePunching = forward;
        break;
      }
      case (int) BLAIPlayerBehavior.ActionType.StartPunching:
      {
        ARFStartPunching = forward;
        break;
      }
      default:
      {
        return false;
      }
    }
    return true;
  }

  public override void ResetForwards (Object target)
  {
    Resources.ClearDelegate<TickForward> (ref AIFCheckStatePunching, target);
    Resources.ClearDelegate<TickForward> (ref ATFCheckStatePunching, target);
    Resources.ClearDelegate<ResetForward> (ref ARFCheckStatePunching, target);
    Resources.ClearDelegate<TickForward> (ref AIFStartPunching, target);
    Resources.ClearDelegate<TickForward> (ref ATFStartPunching, target);
    Resources.ClearDelegate<ResetForward> (ref ARFStartPunching, target);
  }

  /// <summary>
  /// A null target is ignored; otherwise each supported action id goes to the base class with its
  /// action name.
  /// </summary>
  public override void ReflectForwards (Object target)
  {
    if (target != null)
    {
      base.ReflectForwards (target, (int) BLAIPlayerBehavior.ActionType.CheckStatePunching, "CheckStatePunchingAction");
      base.ReflectForwards (target, (int) BLAIPlayerBehavior.ActionType.StartPunching, "StartPunchingAction");
    }
  }

  /// <summary>
  /// Leaf for CheckStatePunching: it flags itself for reset and ticks the action through the
  /// sender. On Success or Failure it resets the action at once, so the next run starts with init;
  /// Running passes up unchanged.
  /// </summary>
  private BehaveResult Tick0 (Tree sender)
  {
    this.rst0 = true;

    SetActiveComponent (0);

    Boolean wasPlugged;

    // Debugger breakpoint: a plugged sender is unplugged and this tick returns Running without
    // touching the action. On a later tick with the sender still unplugged the action runs, so a
    // breakpoint holds for one tick unless Plugged is set back to true.
    if (Debugging.ShouldBreak (this, 0))
    {
      wasPlugged = sender.Plugged;
      sender.Plugged = false;
      if (wasPlugged)
      {
        return BehaveResult.Running;
      }
    }

    BehaveResult rslt = sender.TickAgent ((int) BLAIPlayerBehavior.ActionType.CheckStatePunching, this.init0, sender, String.Empty, 0.0f);

    sender.LastTicked = sender.LastTickedAction = (int) BLAIPlayerBehavior.ActionType.CheckStatePunching;

    // Only Running clears init0, so init runs once per run of the action rather than on every
    // tick.
    this.init0 = !(rslt == BehaveResult.Running);

    switch (rslt)
    {
      case BehaveResult.Success:
        this.Reset0 (sender);
        return BehaveResult.Success;
      case BehaveResult.Failure:
        this.Reset0 (sender);
        return BehaveResult.Failure;
    }

    return BehaveResult.Running;
  }

  /// <summary>
  /// Skipped unless the leaf ticked since its last reset; otherwise it re-arms init and resets the
  /// action through the sender.
  /// </summary>
  private void Reset0 (Tree sender)
  {
    if (!this.rst0)
    {
      return;
    }

    this.init0 = true;

    sender.ResetAgent ((int) BLAIPlayerBehavior.ActionType.CheckStatePunching, sender, String.Empty, 0.0f);

    this.rst0 = false;
  }

  private BehaveResult Tick1 (Tree sender)
  {
    this.rst1 = true;

    SetActiveComponent (1);

    Boolean wasPlugged;

    if (Debugging.ShouldBreak (this, 1))
    {
      wasPlugged = sender.Plugged;
      sender.Plugged = false;
      if (wasPlugged)
      {
        return BehaveResult.Running;
      }
    }

    BehaveResult rslt = sender.TickAgent ((int) BLAIPlayerBehavior.ActionType.StartPunching, this.init1, sender, String.Empty, 0.0f);

    sender.LastTicked = sender.LastTickedAction = (int) BLAIPlayerBehavior.ActionType.StartPunching;

    this.init1 = !(rslt == BehaveResult.Running);

    switch (rslt)
    {
      case BehaveResult.Success:
        this.Reset1 (sender);
        return BehaveResult.Success;
      case BehaveResult.Failure:
        this.Reset1 (sender);
        return BehaveResult.Failure;
    }

    return BehaveResult.Running;
  }

  private void Reset1 (Tree sender)
  {
    if (!this.rst1)
    {
      return;
    }

    this.init1 = true;

    sender.ResetAgent ((int) BLAIPlayerBehavior.ActionType.StartPunching, sender, String.Empty, 0.0f);

    this.rst1 = false;
  }

  /// <summary>
  /// Sequence node that ticks only the child at idx2 on each call. Trace: on tick 1 idx2 is 0,
  /// CheckStatePunching succeeds, idx2 becomes 1 and Running is returned. On tick 2 StartPunching
  /// returns Running, so Running. On tick 3 it succeeds, idx2 becomes 2, which is not below 2, so
  /// Reset2 runs and Success is returned.
  /// </summary>
  private BehaveResult Tick2 (Tree sender)
  {
    this.rst2 = true;

    SetActiveComponent (2);

    Boolean wasPlugged;

    if (Debugging.ShouldBreak (this, 2))
    {
      wasPlugged = sender.Plugged;
      sender.Plugged = false;
      if (wasPlugged)
      {
        return BehaveResult.Running;
      }
    }

    BehaveResult rslt0;

    // Evaluation:
    switch (this.idx2)
    {
      case 0:
        rslt0 = this.Tick0 (sender);
        break;
      case 1:
        rslt0 = this.Tick1 (sender);
        break;
      // An idx2 past the last child means the sequence had finished; it rewinds and succeeds
      // without ticking a child.
      default:
        this.Reset2 (sender);
        return BehaveResult.Success;
    }

    Int32 lc;

    switch (rslt0)
    {
      case BehaveResult.Success:
        ++this.idx2;
        if ((lc = (this.idx2)) < 2)
        {
          return BehaveResult.Running;
        }
        this.Reset2 (sender);
        return BehaveResult.Success;
      // Any child failure ends the sequence, and Reset2 sends the next tick back to
      // CheckStatePunching.
      case BehaveResult.Failure:
        this.Reset2 (sender);
        return BehaveResult.Failure;
    }

    return BehaveResult.Running;
  }

  /// <summary>
  /// Each child's rst guard makes its reset a no-op when it already reset itself on finishing, so
  /// rewinding after success calls no extra ResetAgent.
  /// </summary>
  private void Reset2 (Tree sender)
  {
    if (!this.rst2)
    {
      return;
    }

    this.idx2 = 0;

    this.Reset0 (sender);
    this.Reset1 (sender);

    this.rst2 = false;
  }
}
