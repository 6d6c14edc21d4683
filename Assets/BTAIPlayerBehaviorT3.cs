/*
 * Runs a two-step sequence for one agent: each Tick advances the sequence node, which ticks
 * CheckStateSwinging until it finishes and then, on a later tick, Pirouette. The sequence succeeds
 * after both succeed and fails as soon as either fails. Component numbers do not follow that
 * order: the sequence is component 1, CheckStateSwinging is component 2 and Pirouette is component
 * 0. TickAgent and ResetAgent carry out each action, preferring forward delegates, then the
 * blueprint agent's typed methods. Progress between ticks lives in the init, rst and idx fields,
 * which the Reset methods rewind.
 */
using System;
using System.Collections.Generic;

using Behave.Runtime;
using Behave;
using Behave.Debugger;

public class BTAIPlayerBehaviorT3 : Tree
{
  /// <summary>
  /// True only after the three-argument constructor registers with the debugger; SetActiveComponent
  /// calls Debugging.Update only while it is set.
  /// </summary>
  private Boolean m_DidRegisterDebug;

  /// <summary>
  /// Init, tick and reset forwards for CheckStateSwinging (AIF, ATF, ARF), stored by the SetForward
  /// methods; a null slot means the agent handles that step.
  /// </summary>
  private TickForward AIFCheckStateSwinging;
  private TickForward ATFCheckStateSwinging;
  private ResetForward ARFCheckStateSwinging;

  private TickForward AIFPirouette;
  private TickForward ATFPirouette;
  private ResetForward ARFPirouette;

  /// <summary>
  /// Reset guard for the Pirouette leaf (component 0): set on each tick and cleared by Reset0.
  /// </summary>
  private Boolean rst0 = false;

  /// <summary>
  /// Which sequence child ticks next: 0 for CheckStateSwinging, 1 for Pirouette, 2 or more for
  /// finished.
  /// </summary>
  private Int32 idx1 = 0;
  private Boolean rst1 = false;

  /// <summary>
  /// Reset guard for the CheckStateSwinging leaf (component 2).
  /// </summary>
  private Boolean rst2 = false;

  /// <summary>
  /// Resets the runtime markers to Unknown, registers with the debugger before Init runs, and
  /// reflects forwards from the agent only when asked.
  /// </summary>
  internal BTAIPlayerBehaviorT3 (IAgent agent, ICollection collection, Boolean reflectAgent) : base ()
  {
    m_Plugged = true;
    init0 = true;

    init2 = true;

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

  internal BTAIPlayerBehaviorT3 (IAgent agent, ICollection collection) : this (agent, collection, true)
  {
  }

  /// <summary>
  /// The blueprint overload passes false, since the blueprint's typed methods are reached directly
  /// when a forward slot is empty.
  /// </summary>
  internal BTAIPlayerBehaviorT3 (BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection) : this ((IAgent) agent, collection, false)
  {
  }

  private Boolean m_Plugged = true;

  /// <summary>
  /// init0 arms the init step of Pirouette and init2 that of CheckStateSwinging; each stays false
  /// only while its action keeps returning Running.
  /// </summary>
  private Boolean init0 = true;

  private Boolean init2 = true;

  /// <summary>
  /// Leaves the tree unregistered with the debugger and without an agent or collection.
  /// </summary>
  internal BTAIPlayerBehaviorT3 () : base ()
  {
    Behave.Runtime.Core.Init ();
  }
  
  /// <summary>
  /// Shared static list of the action ids TickAgent can dispatch, returned as-is by
  /// SupportedActions.
  /// </summary>
  private static Int32[] sa = new Int32[] { (int) BLAIPlayerBehavior.ActionType.CheckStateSwinging, (int) BLAIPlayerBehavior.ActionType.Pirouette };
  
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
      return "Character/Player/Attack/SwingBatterSwing";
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

  /// <summary>
  /// The finalizer removes the tree from the debugger.
  /// </summary>
  ~BTAIPlayerBehaviorT3 ()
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
      return BLAIPlayerBehavior.TreeAssetData (3, this);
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
  /// Stores the component now under evaluation and reports it to the debugger when registration
  /// happened.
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
  /// Evaluates the sequence (Tick1) with the agent and data held on the tree only for the call,
  /// then runs any reset requested during it.
  /// </summary>
  public override BehaveResult Tick (IAgent agent, Tree sender, Object data)
  {
    this.TickActive = true;

    this.ActiveAgent = agent;
    this.ActiveData = data;
    this.LastTickTime = Resources.Time;

    BehaveResult rslt = Tick1 (sender);

    this.ActiveData = null;
    this.ActiveAgent = null;

    this.TickActive = false;

    if (this.ResetRequest)
    {
      this.Reset (agent, sender, data);
    }

    return rslt;
  }

  /// <summary>
  /// While a tick is active this only raises ResetRequest, which Tick honours afterwards. Otherwise
  /// it rewinds the sequence and both leaves and clears the last-ticked and context markers.
  /// </summary>
  public override void Reset (IAgent agent, Tree sender, Object data)
  {
    if (this.TickActive)
    {
      this.ResetRequest = true;
      return;
    }

    this.ResetRequest = false;

    this.ActiveAgent = agent;
    this.ActiveData = data;

    Reset1 (sender);

    this.ActiveData = null;
    this.ActiveAgent = null;

    this.LastTickedAction = (int) BLAIPlayerBehavior.ActionType.Unknown;
    this.LastTicked = this.LastTickedAction;
    this.LastTickedDecorator = (int) BLAIPlayerBehavior.DecoratorType.Unknown;
    this.ActiveContext = (int) BLAIPlayerBehavior.ContextType.Unknown;
  }
  
  /// <summary>
  /// Executes one action: if init is true, the init step runs first and a Failure there ends the
  /// call; then the tick step runs. Each step tries the forward delegate, then the blueprint
  /// method, and the tick step finally falls back to the agent's generic Tick.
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
      case (int) BLAIPlayerBehavior.ActionType.CheckStateSwinging:
      {
        if (init)
        {
          if (AIFCheckStateSwinging != null)
          {
            rslt = AIFCheckStateSwinging (sender);
          }
          else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
          {
            rslt = ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).InitCheckStateSwingingAction (sender);
          }

          // With neither an init forward nor a blueprint agent, rslt is still Success here, so the
          // tick step runs.
          if (rslt == BehaveResult.Failure)
          {
            break;
          }
        }

        if (ATFCheckStateSwinging != null)
        {
          rslt = ATFCheckStateSwinging (sender);
        }
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          rslt = ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).TickCheckStateSwingingAction (sender);
        }
        else
        {
          rslt =  sender.ActiveAgent.Tick (sender);
        }
      }
      break;
      // **************************************************************
      case (int) BLAIPlayerBehavior.ActionType.Pirouette:
      {
        if (init)
        {
          if (AIFPirouette != null)
          {
            rslt = AIFPirouette (sender);
          }
          else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
          {
            rslt = ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).InitPirouetteAction (sender);
          }

          if (rslt == BehaveResult.Failure)
          {
            break;
          }
        }

        if (ATFPirouette != null)
        {
          rslt = ATFPirouette (sender);
        }
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          rslt = ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).TickPirouetteAction (sender);
        }
        else
        {
          rslt =  sender.ActiveAgent.Tick (sender);
        }
      }
      break;
      // **************************************************************
      default:
        // Unsupported ids are logged and fail.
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
      // The debugger may replace the result by action name, so a forced result wins over the
      // handler's.
      lcAction = ((BLAIPlayerBehavior.ActionType) id).ToString ();

      if (Debugging.HasOverride (sender, lcAction))
      {
        rslt = Debugging.GetOverride (sender, lcAction);
      }
    }

    return rslt;
  }
  
  /// <summary>
  /// Mirrors TickAgent for the reset step: forward, then blueprint method, then the agent's generic
  /// Reset. An unknown id matches no case and nothing is reset.
  /// </summary>
  public override void ResetAgent (Int32 id, Tree sender, String stringParameter, Single floatParameter)
  {
    this.ActiveID = id;
    this.ActiveStringParameter = stringParameter;
    this.ActiveFloatParameter = floatParameter;
    switch (id)
    {
      // **************************************************************
      case (int) BLAIPlayerBehavior.ActionType.CheckStateSwinging:
      {
        if (ARFCheckStateSwinging != null)
        {
          ARFCheckStateSwinging (sender);
        }
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).ResetCheckStateSwingingAction (sender);
        }
        else
        {
          sender.ActiveAgent.Reset (sender);
        }
      }
      break;
      // **************************************************************
      case (int) BLAIPlayerBehavior.ActionType.Pirouette:
      {
        if (ARFPirouette != null)
        {
          ARFPirouette (sender);
        }
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          ((BAAIPlayerBehavior_AIPlayerBotBlueprint) sender.ActiveAgent).ResetPirouetteAction (sender);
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
  /// Accepts a forward only for CheckStateSwinging or Pirouette and returns false for any other id;
  /// SetTickForward and SetResetForward below work the same way on their own slots.
  /// </summary>
  public override Boolean SetInitForward (Int32 id, TickForward forward)
  {
    switch (id) 
    {
      case (int) BLAIPlayerBehavior.ActionType.CheckStateSwinging:
      {
        AIFCheckStateSwinging = forward;
        break;
      }
      case (int) BLAIPlayerBehavior.ActionType.Pirouette:
      {
        AIFPirouette = forward;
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
      case (int) BLAIPlayerBehavior.ActionType.CheckStateSwinging:
      {
        ATFCheckStateSwinging = forward;
        break;
      }
      case (int) BLAIPlayerBehavior.ActionType.Pirouette:
      {
        ATFPirouette = forward;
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
      case (int) BLAIPlayerBehavior.ActionType.CheckStateSwinging:
      {
        ARFCheckStateSwinging = forward;
        break;
      }
      case (int) BLAIPlayerBehavior.ActionType.Pirouette:
      {
        ARFPirouette = forward;
        break;
      }
      default:
      {
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// Hands every forward slot of both actions, with target, to Resources.ClearDelegate.
  /// </summary>
  public override void ResetForwards (Object target)
  {
    Resources.ClearDelegate<TickForward> (ref AIFCheckStateSwinging, target);
    Resources.ClearDelegate<TickForward> (ref ATFCheckStateSwinging, target);
    Resources.ClearDelegate<ResetForward> (ref ARFCheckStateSwinging, target);
    Resources.ClearDelegate<TickForward> (ref AIFPirouette, target);
    Resources.ClearDelegate<TickForward> (ref ATFPirouette, target);
    Resources.ClearDelegate<ResetForward> (ref ARFPirouette, target);
  }

  /// <summary>
  /// Does nothing for a null target; otherwise passes both action ids and names to the base
  /// ReflectForwards.
  /// </summary>
  public override void ReflectForwards (Object target)
  {
    if (target != null)
    {
      base.ReflectForwards (target, (int) BLAIPlayerBehavior.ActionType.CheckStateSwinging, "CheckStateSwingingAction");
      base.ReflectForwards (target, (int) BLAIPlayerBehavior.ActionType.Pirouette, "PirouetteAction");
    }
  }

  /// <summary>
  /// Leaf for Pirouette, reached as the second sequence child. A Success or Failure resets the
  /// action right away, so init runs again on its next run; Running leaves init0 false so the next
  /// tick continues without init.
  /// </summary>
  private BehaveResult Tick0 (Tree sender)
  {
    this.rst0 = true;

    SetActiveComponent (0);

    Boolean wasPlugged;

    // On a breakpoint, the first tick that finds the sender plugged unplugs it and returns
    // Running; once unplugged, later ticks go ahead. For example, plugged plus a breakpoint gives
    // one paused tick, then the action runs.
    if (Debugging.ShouldBreak (this, 0))
    {
      wasPlugged = sender.Plugged;
      sender.Plugged = false;
      if (wasPlugged)
      {
        return BehaveResult.Running;
      }
    }

    BehaveResult rslt = sender.TickAgent ((int) BLAIPlayerBehavior.ActionType.Pirouette, this.init0, sender, String.Empty, 0.0f);

    sender.LastTicked = sender.LastTickedAction = (int) BLAIPlayerBehavior.ActionType.Pirouette;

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
  /// Acts only when the leaf ticked since its last reset, which keeps ResetAgent from running twice
  /// for one run.
  /// </summary>
  private void Reset0 (Tree sender)
  {
    if (!this.rst0)
    {
      return;
    }

    this.init0 = true;

    sender.ResetAgent ((int) BLAIPlayerBehavior.ActionType.Pirouette, sender, String.Empty, 0.0f);

    this.rst0 = false;
  }

  /// <summary>
  /// Sequence node. Trace: with idx1 0, CheckStateSwinging returns Running, so Running. On the next
  /// tick it succeeds, idx1 becomes 1 and Running is returned, so Pirouette waits for the next
  /// tick. When Pirouette succeeds idx1 becomes 2, which is not below 2, so Reset1 rewinds and
  /// Success is returned.
  /// </summary>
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

    BehaveResult rslt0;

    // Evaluation:
    switch (this.idx1)
    {
      case 0:
        rslt0 = this.Tick2 (sender);
        break;
      case 1:
        rslt0 = this.Tick0 (sender);
        break;
      // An index past both children means the sequence already completed; it rewinds and succeeds.
      default:
        this.Reset1 (sender);
        return BehaveResult.Success;
    }

    Int32 lc;

    switch (rslt0)
    {
      case BehaveResult.Success:
        ++this.idx1;
        if ((lc = (this.idx1)) < 2)
        {
          return BehaveResult.Running;
        }
        this.Reset1 (sender);
        return BehaveResult.Success;
      // A failing child fails the sequence and rewinds it to CheckStateSwinging.
      case BehaveResult.Failure:
        this.Reset1 (sender);
        return BehaveResult.Failure;
    }

    return BehaveResult.Running;
  }

  /// <summary>
  /// Rewinds idx1 and resets both leaves; leaves that already reset themselves on finishing skip
  /// their own reset through their rst guard.
  /// </summary>
  private void Reset1 (Tree sender)
  {
    if (!this.rst1)
    {
      return;
    }

    this.idx1 = 0;

    this.Reset2 (sender);
    this.Reset0 (sender);

    this.rst1 = false;
  }

  /// <summary>
  /// Leaf for CheckStateSwinging, the first sequence child, with the same break, init and reset
  /// handling as Tick0.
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

    BehaveResult rslt = sender.TickAgent ((int) BLAIPlayerBehavior.ActionType.CheckStateSwinging, this.init2, sender, String.Empty, 0.0f);

    sender.LastTicked = sender.LastTickedAction = (int) BLAIPlayerBehavior.ActionType.CheckStateSwinging;

    this.init2 = !(rslt == BehaveResult.Running);

    switch (rslt)
    {
      case BehaveResult.Success:
        this.Reset2 (sender);
        return BehaveResult.Success;
      case BehaveResult.Failure:
        this.Reset2 (sender);
        return BehaveResult.Failure;
    }

    return BehaveResult.Running;
  }

  /// <summary>
  /// Re-arms init2 and resets CheckStateSwinging through the sender, only if it ticked since the
  /// last reset.
  /// </summary>
  private void Reset2 (Tree sender)
  {
    if (!this.rst2)
    {
      return;
    }

    this.init2 = true;

    sender.ResetAgent ((int) BLAIPlayerBehavior.ActionType.CheckStateSwinging, sender, String.Empty, 0.0f);

    this.rst2 = false;
  }
}
