/*
 * Runs a three-step behavior-tree sequence for a player agent. The steps are a HoldingWeapon
 * action, an IsAttacking action whose result is inverted, and a RollDropWeapon action that is
 * given the float c3p0. Tick sets the active agent and data, walks the sequence through Tick0 to
 * Tick3, then clears that state. Each step reaches its action through TickAgent and ResetAgent,
 * which pick a forward delegate, a blueprint agent method or the generic agent call. A Reset that
 * arrives while a tick is in progress is only flagged, and it runs once Tick has finished.
 */
using System.Collections.Generic;
using Behave.Runtime;
using Behave.Debugger;

public class BTAIPlayerBehaviorT13 : Tree
{
  /// <summary>
  /// Backs Plugged; when a debugger breakpoint is hit, the Tick methods clear Plugged on the
  /// sender.
  /// </summary>
  bool m_Plugged = true;
  
  /// <summary>
  /// Sent as the float parameter to action 53 on both tick and reset. Reset sets it back to 4000.
  /// </summary>
  public float c3p0 = 4000f;
  
  /// <summary>
  /// While true, the next tick of the matching step passes init=true, so the action's Init runs
  /// before its Tick. It stays false while the action returns Running and goes back to true when
  /// the action finishes or is reset.
  /// </summary>
  bool init1 = true;
  bool init2 = true;
  bool init3 = true;
  
  /// <summary>
  /// Set only by the full constructor, so a tree built through the import constructor never sends
  /// Debugging.Update from SetActiveComponent.
  /// </summary>
  private bool m_DidRegisterDebug;
  
  /// <summary>
  /// Three forwards per action: init, tick and reset. When set, they take precedence over the
  /// agent's own methods in TickAgent and ResetAgent.
  /// </summary>
  private TickForward AIFHoldingWeapon;
  private TickForward ATFHoldingWeapon;
  private ResetForward ARFHoldingWeapon;
  private TickForward AIFIsAttacking;
  private TickForward ATFIsAttacking;
  private ResetForward ARFIsAttacking;
  private TickForward AIFRollDropWeapon;
  private TickForward ATFRollDropWeapon;
  private ResetForward ARFRollDropWeapon;
  
  /// <summary>
  /// The order matters: Core.Init runs first, then collection and field setup, then debug
  /// registration, then Init(agent), and only after that forward reflection.
  /// </summary>
  internal BTAIPlayerBehaviorT13(IAgent agent, ICollection collection, bool reflectAgent)
  {
    // Perform one-time init sequence.
    Core.Init();

    // Locally set ActiveCollection:
    ActiveCollection = collection;
    
    // Locally set fields:
    ActiveContext = 22;
    LastTickedAction = 61;
    LastTicked = 61;
    ActiveID = 61;
    LastTickedDecorator = 62;
    ActiveComponent = -1;
    TickInit = false;
    TickActive = false;
                                         
    // Register for debugging:
    Debugging.Register(this, agent);
    m_DidRegisterDebug = true;

    // Perform init sequence:
    Init(agent);
    
    // Reflect agent (if it's a RuntimeAgent):
    if (reflectAgent == true)
    {
      // Binds the agent's methods, by the names listed in ReflectForwards, to the forward fields
      // for each action id.
      ReflectForwards(agent);
    }
  }
  
  internal BTAIPlayerBehaviorT13(IAgent agent, ICollection collection) : this(agent, collection, true)
  {
  }
  
  /// <summary>
  /// Passes false because TickAgent and ResetAgent already call blueprint agents' methods directly
  /// through type checks.
  /// </summary>
  internal BTAIPlayerBehaviorT13(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection) : this(agent, collection, false)
  {
  }
  // Constructor for asset import:
  internal BTAIPlayerBehaviorT13()
  {
    // Perform one-time init sequence.
    Core.Init();
  }
  
  public override System.Type LibraryActions { get { return typeof(BLAIPlayerBehavior.ActionType); } }
  
  /// <summary>
  /// The three action ids this tree handles; they match the cases in TickAgent, ResetAgent and the
  /// SetXForward methods.
  /// </summary>
  private static int[] sa = { 40, 43, 53 };
  public override int[] SupportedActions { get { return sa; } }
  
  public override float Frequency { get { return 10f; } }
  
  public override string Name
  {
    get
    {
      return "Character/Player/BasicBehavior/RandomDropWeapon";
    }
  }
  
  public override string ToString()
  {
    return Name;
  }
  
  public override int DataSize { get { return 57; } }
  
  /// <summary>
  /// Debug registration lasts until the garbage collector finalizes this tree.
  /// </summary>
  ~BTAIPlayerBehaviorT13()
  {
    Debugging.Unregister(this);
  }
  
  public override bool DebugAvailable { get { return true; } }
  public override byte[] AssetData { get { return BLAIPlayerBehavior.TreeAssetData(0xD, this); } }
  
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
  /// Records which node is executing and, if this tree registered with the debugger, pushes an
  /// update so the debugger can follow it.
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
  /// TickActive is set first so that any Reset called during Tick0 becomes a deferred request. That
  /// request is carried out here, with the same agent and data, after the per-tick state has been
  /// cleared.
  /// </summary>
  public override BehaveResult Tick(IAgent agent, Tree sender, object data)
  {
    TickActive = true;
    ActiveAgent = agent;
    ActiveData = data;
    LastTickTime = Resources.Time;
    
    BehaveResult result = Tick0(sender);

    ActiveData = null;
    ActiveAgent = null;
    TickActive = false;

    if (ResetRequest == true)
    {
      Reset(agent, sender, data);
    }

    return result;
  }
  
  /// <summary>
  /// If called mid-tick, it only sets ResetRequest. Otherwise it resets every node and puts the
  /// tracking fields and c3p0 back to their constructor values.
  /// </summary>
  public override void Reset(IAgent agent, Tree sender, object data)
  {
    if (TickActive == true)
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
    LastTickedAction = 61;
    LastTicked = 61;
    LastTickedDecorator = 62;
    ActiveContext = 22;
    c3p0 = 4000f;
  }
  
  /// <summary>
  /// For each id, the init phase runs first when init is true. A Failure from init skips the tick
  /// phase and becomes the result. Each phase looks for a forward delegate first, then a blueprint
  /// agent. Only the tick phase falls back to the generic agent.Tick. So for a non-blueprint agent
  /// with no init forward, init leaves result at Success and the tick still runs.
  /// </summary>
  public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter)
  {
    BehaveResult result = BehaveResult.Success;
    ActiveID = id;
    TickInit = init;
    ActiveStringParameter = stringParameter;
    ActiveFloatParameter = floatParameter;
    
    switch (id)
    {
        case 40: // HoldingWeapon
            
            
      if (init == true)
      {
        if (AIFHoldingWeapon != null)
        {
          result = AIFHoldingWeapon(sender);
        } 
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitHoldingWeaponAction(sender);
        }
        if (result == BehaveResult.Failure)
        {
          break;
        }
      }
      
      // The tick phase always runs when init did not fail, so on the first tick an action gets
      // Init and Tick back to back.
      if (ATFHoldingWeapon != null)
      {
        result = ATFHoldingWeapon(sender);
      } 
      else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
      {
        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickHoldingWeaponAction(sender);
      } 
      else
      { 
        result = sender.ActiveAgent.Tick(sender);
      }
      break;
    
    case 43: // IsAttacking
            
            
      if (init == true)
      {
        if (AIFIsAttacking != null)
        {
          result = AIFIsAttacking(sender);
        } 
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitIsAttackingAction(sender);
        }
        if (result == BehaveResult.Failure)
        {
          break;
        }
      }
      
      if (ATFIsAttacking != null)
      {
        result = ATFIsAttacking(sender);
      } 
      else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
      {
        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickIsAttackingAction(sender);
      } 
      else
      { 
        result = sender.ActiveAgent.Tick(sender);
      }
      break;
    
    case 53: // RollDropWeapon
            
            
      if (init == true)
      {
        if (AIFRollDropWeapon != null)
        {
          result = AIFRollDropWeapon(sender);
        } 
        else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
        {
          result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).InitRollDropWeaponAction(sender);
        }
        if (result == BehaveResult.Failure)
        {
          break;
        }
      }
      
      if (ATFRollDropWeapon != null)
      {
        result = ATFRollDropWeapon(sender);
      } 
      else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
      {
        result = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).TickRollDropWeaponAction(sender);
      } 
      else
      { 
        result = sender.ActiveAgent.Tick(sender);
      }
      break;
    
    // An id outside the three handled ones logs an error and yields Failure.
    default:
      Resources.LogError("Tree evaluation error: Invalid ID: " + id);
      result = BehaveResult.Failure;
      break;
    }
    // The parameters are cleared afterwards so later code does not see this action's values.
    ActiveID = 61;
    ActiveStringParameter = string.Empty;
    ActiveFloatParameter = 0f;

    // The debugger override is checked after the action has run, so the action's side effects
    // still happen even when its result is replaced.
    if (BLAIPlayerBehavior.IsAction(id))
    {
      string actionEnumName = ((BLAIPlayerBehavior.ActionType)id).ToString();

      if (Debugging.HasOverride(sender, actionEnumName))
      {
        return Debugging.GetOverride(sender, actionEnumName);
      }
    }

    return result;
  }
  
  /// <summary>
  /// Uses the same lookup order as TickAgent. An unknown id matches no case and does nothing.
  /// </summary>
  public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
  {
    ActiveID = id;
    ActiveStringParameter = stringParameter;
    ActiveFloatParameter = floatParameter;
    
    switch (id)
    {
        case 40: // HoldingWeapon
            
            
      if (ARFHoldingWeapon != null)
      {
        ARFHoldingWeapon(sender);
      } 
      else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
      {
        ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetHoldingWeaponAction(sender);
      } 
      else
      {
        sender.ActiveAgent.Reset(sender);
      }
      break;
      
    case 43: // IsAttacking
            
            
      if (ARFIsAttacking != null)
      {
        ARFIsAttacking(sender);
      } 
      else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
      {
        ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetIsAttackingAction(sender);
      } 
      else
      {
        sender.ActiveAgent.Reset(sender);
      }
      break;
      
    case 53: // RollDropWeapon
            
            
      if (ARFRollDropWeapon != null)
      {
        ARFRollDropWeapon(sender);
      } 
      else if (sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint)
      {
        ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent).ResetRollDropWeaponAction(sender);
      } 
      else
      {
        sender.ActiveAgent.Reset(sender);
      }
      break;
      
    }
    ActiveID = 61;
    ActiveStringParameter = string.Empty;
    ActiveFloatParameter = 0f;
  }
  
  /// <summary>
  /// Returns false and changes nothing for ids outside 40, 43 and 53. The two methods below follow
  /// the same rule.
  /// </summary>
  public override bool SetInitForward(int id, TickForward forward)
  {
    switch (id)
    {
        case 40: // HoldingWeapon
      AIFHoldingWeapon = forward;
      break;
      
    case 43: // IsAttacking
      AIFIsAttacking = forward;
      break;
      
    case 53: // RollDropWeapon
      AIFRollDropWeapon = forward;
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
        case 40: // HoldingWeapon
      ATFHoldingWeapon = forward;
      break;
      
    case 43: // IsAttacking
      ATFIsAttacking = forward;
      break;
      
    case 53: // RollDropWeapon
      ATFRollDropWeapon = forward;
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
        case 40: // HoldingWeapon
      ARFHoldingWeapon = forward;
      break;
      
    case 43: // IsAttacking
      ARFIsAttacking = forward;
      break;
      
    case 53: // RollDropWeapon
      ARFRollDropWeapon = forward;
      break;
      
    default:
      return false;
    }
    return true;
  }
  
  /// <summary>
  /// Passes all nine forward fields by reference to Resources.ClearDelegate, together with target.
  /// </summary>
  public override void ResetForwards(object target)
  {
    Resources.ClearDelegate(ref AIFHoldingWeapon, target);
    Resources.ClearDelegate(ref ATFHoldingWeapon, target);
    Resources.ClearDelegate(ref ARFHoldingWeapon, target);
    Resources.ClearDelegate(ref AIFIsAttacking, target);
    Resources.ClearDelegate(ref ATFIsAttacking, target);
    Resources.ClearDelegate(ref ARFIsAttacking, target);
    Resources.ClearDelegate(ref AIFRollDropWeapon, target);
    Resources.ClearDelegate(ref ATFRollDropWeapon, target);
    Resources.ClearDelegate(ref ARFRollDropWeapon, target);
  }
  
  public override void ReflectForwards(object target)
  {
    // Only reflects when target is not null.
    if (target != null) // Since target is an agent, it could be null here. Only reflect if it's non-null.
    {
      ReflectForwards(target, 40, "HoldingWeaponAction");
      ReflectForwards(target, 43, "IsAttackingAction");
      ReflectForwards(target, 53, "RollDropWeaponAction");
    }
  }
  
  /// <summary>
  /// idx0 is the index of the child the sequence is on. rst0 marks that a reset has work to do.
  /// </summary>
  int idx0;
  bool rst0;
  /// <summary>
  /// Sequence: a Success from the current child moves idx0 on but returns Running, so the next
  /// child runs on the next tick. A full pass therefore takes at least three ticks. For example,
  /// idx0 0→1→2, and a third Success makes it 3, resets the sequence and returns Success. Any
  /// Failure resets it and returns Failure.
  /// </summary>
  BehaveResult Tick0(Tree sender)
  {
    rst0 = true;
    SetActiveComponent(0); //Sequence
    // On a breakpoint, Plugged is cleared. If it had been set, the step returns Running without
    // ticking; if it was already cleared, the step runs as usual.
    if (Debugging.ShouldBreak(this, 0))
    {
      bool wasPlugged = sender.Plugged;
      sender.Plugged = false;
      if (wasPlugged)
      {
        return BehaveResult.Running;
      }
    }
    BehaveResult result;
    switch (idx0)
    {
    
      case 0: result = Tick1(sender); break;
      case 1: result = Tick2(sender); break;
    
      case 2: result = Tick3(sender); break;
      
    // An index past the last child resets the sequence and counts as Success.
    default:
      Reset0(sender);
      return BehaveResult.Success;
    }
    switch (result)
    {
    case BehaveResult.Success:
    
      if (++idx0 >= 3) { Reset0(sender); return BehaveResult.Success; } break;
      
    case BehaveResult.Failure:
      Reset0(sender);
      return BehaveResult.Failure;
    }
    return BehaveResult.Running;
  }
  /// <summary>
  /// The rst0 guard makes repeated resets do nothing until Tick0 runs again. It also stops children
  /// that were never ticked from being reset.
  /// </summary>
  void Reset0(Tree sender)
  {
    if (rst0 == false) { return; }
    
    idx0 = 0; Reset1(sender);
    Reset2(sender);
    Reset3(sender);
    rst0 = false;
  }
  
  bool rst1;
  /// <summary>
  /// Ticks action 40. Success or Failure resets the step and passes the result up unchanged.
  /// </summary>
  BehaveResult Tick1(Tree sender)
  {
    rst1 = true;
    SetActiveComponent(1); //Action
    if (Debugging.ShouldBreak(this, 1))
    {
      bool wasPlugged = sender.Plugged;
      sender.Plugged = false;
      if (wasPlugged)
      {
        return BehaveResult.Running;
      }
    }
    
    BehaveResult result = sender.TickAgent(40, init1, sender, string.Empty, 0f);
    sender.LastTickedAction = 40; sender.LastTicked = 40;
    
    // Only a Running result keeps init1 false, so a finished action gets Init again the next time
    // it is ticked.
    init1 = (result != BehaveResult.Running);
    
    switch (result)
    {
      case BehaveResult.Success:
        Reset1(sender);
        return BehaveResult.Success;
    
      case BehaveResult.Failure:
        Reset1(sender);
        return BehaveResult.Failure;
    }
    return BehaveResult.Running;
  }
  void Reset1(Tree sender)
  {
    if (rst1 == false) { return; }
    
    init1 = true;
    sender.ResetAgent(40, sender, string.Empty, 0f);
    rst1 = false;
  }
  
  bool rst2;
  /// <summary>
  /// Ticks action 43 and inverts its finished result.
  /// </summary>
  BehaveResult Tick2(Tree sender)
  {
    rst2 = true;
    SetActiveComponent(2); //Action
    if (Debugging.ShouldBreak(this, 2))
    {
      bool wasPlugged = sender.Plugged;
      sender.Plugged = false;
      if (wasPlugged)
      {
        return BehaveResult.Running;
      }
    }
    
    // An IsAttacking Success becomes Failure, which aborts the whole sequence. A Failure becomes
    // Success, which lets the sequence go on to RollDropWeapon.
    BehaveResult result = sender.TickAgent(43, init2, sender, string.Empty, 0f);
    sender.LastTickedAction = 43; sender.LastTicked = 43;
    
    init2 = (result != BehaveResult.Running);
    
    switch (result)
    {
      case BehaveResult.Success:
        Reset2(sender);
        return BehaveResult.Failure;
      case BehaveResult.Failure:
        Reset2(sender);
        return BehaveResult.Success;
    }
    return BehaveResult.Running;
  }
  void Reset2(Tree sender)
  {
    if (rst2 == false) { return; }
    
    init2 = true;
    sender.ResetAgent(43, sender, string.Empty, 0f);
    rst2 = false;
  }
  
  bool rst3;
  /// <summary>
  /// Ticks action 53. Success and Failure are passed up unchanged after the step is reset.
  /// </summary>
  BehaveResult Tick3(Tree sender)
  {
    rst3 = true;
    SetActiveComponent(3); //Action
    if (Debugging.ShouldBreak(this, 3))
    {
      bool wasPlugged = sender.Plugged;
      sender.Plugged = false;
      if (wasPlugged)
      {
        return BehaveResult.Running;
      }
    }
    
    // The only step that passes a nonzero float parameter: the current c3p0.
    BehaveResult result = sender.TickAgent(53, init3, sender, string.Empty, c3p0);
    sender.LastTickedAction = 53; sender.LastTicked = 53;
    
    init3 = (result != BehaveResult.Running);
    
    switch (result)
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
  /// <summary>
  /// The reset also passes c3p0, so the action sees the same value in reset as it did in tick.
  /// </summary>
  void Reset3(Tree sender)
  {
    if (rst3 == false) { return; }
    
    init3 = true;
    sender.ResetAgent(53, sender, string.Empty, c3p0);
    rst3 = false;
  }
}
