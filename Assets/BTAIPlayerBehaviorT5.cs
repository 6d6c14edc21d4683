/*
 * Runs a behaviour tree for an AI player. Tick enters the root node Tick9, and each private
 * TickN/ResetN pair is one node that keeps its progress in fields (idx, comp, init and rst flags)
 * between calls. Composite nodes either try their children one per call in a fixed order, or, in
 * Tick7, run four branches side by side. Leaf nodes either tick nested reference-tree instances or
 * pass numeric action ids to sender.TickAgent. TickAgent and ResetAgent route each supported id
 * first to a delegate stored by the Set*Forward methods or ReflectForwards, then to the blueprint
 * agent's matching typed method, and finally to the generic agent call. A Reset that arrives while
 * a tick is in progress is held back until the tick returns.
 */
using System;
using Behave.Runtime;
using Debugger = Behave.Debugger;

/// <summary>
/// The tree is built from nodes 0 to 12. Nodes 0, 2, 3, 4, 5, 8 and 11 wrap reference trees, nodes
/// 10 and 12 are action leaves, and nodes 1, 6, 7 and 9 are composites.
/// </summary>
public class BTAIPlayerBehaviorT5 : Tree {
	/// <summary>
	/// This is the main constructor. It puts the base-class bookkeeping into the same idle state
	/// that Reset restores, registers with the debugger, calls Init, and binds forwards by
	/// reflection on the agent only when reflectAgent is true.
	/// </summary>
	internal BTAIPlayerBehaviorT5(IAgent agent, ICollection collection, bool reflectAgent) {
		m_Plugged = true;
		Behave.Runtime.Core.Init();
		ActiveCollection = collection;
		// The idle values 22, 61 and 62 set here are written back by Reset, so a freshly built
		// tree and a reset tree present the same ActiveContext, LastTicked and LastTickedDecorator
		// values.
		ActiveContext = 22;
		// In this chained assignment, ActiveID, LastTicked and LastTickedAction all receive 61.
		// TickAgent and ResetAgent also return ActiveID to 61 after every call.
		LastTickedAction = LastTicked = ActiveID = 61;
		LastTickedDecorator = 62;
		// ActiveComponent stays -1 until the first node calls SetActiveComponent.
		ActiveComponent = -1;
		TickInit = TickActive = false;
		// Registration happens before m_DidRegisterDebug is set. SetActiveComponent calls
		// Debugging.Update only once that flag is true.
		Behave.Debugger.Debugging.Register(this, agent);
		m_DidRegisterDebug = true;
		Init(agent);
		// With reflectAgent false, no forwards are bound here. The Set*Forward methods can still
		// install them later.
		if(reflectAgent) {
			ReflectForwards(agent);
		}
	}

	/// <summary>
	/// This constructor is for a generic agent and always asks for reflection, so forward delegates
	/// are looked up on whatever object is passed in.
	/// </summary>
	internal BTAIPlayerBehaviorT5(IAgent agent, ICollection collection) : 
			this(agent, collection, true) {
	}

	/// <summary>
	/// Overload resolution picks this constructor when the argument's static type is the blueprint
	/// class. It skips reflection: with no forwards set, TickAgent and ResetAgent call the
	/// blueprint's typed Init, Tick and Reset methods whenever the ticked agent passes the type
	/// test.
	/// </summary>
	internal BTAIPlayerBehaviorT5(BAAIPlayerBehavior_AIPlayerBotBlueprint agent, ICollection collection) : 
			this(agent, collection, false) {
	}

	/// <summary>
	/// m_Plugged backs the Plugged property. m_DidRegisterDebug is set only by the main constructor
	/// and gates the debugger update in SetActiveComponent.
	/// </summary>
	private bool m_Plugged = true, m_DidRegisterDebug;
	/// <summary>
	/// Each refN field is the single instance ticked by TickN and reset by ResetN with the same
	/// number. SetActiveComponent exposes it as ActiveReferenceTree while that node runs.
	/// </summary>
	private BTAIPlayerBehaviorT6 ref0 = new BTAIPlayerBehaviorT6();
	private BTAIPlayerBehaviorT2 ref2 = new BTAIPlayerBehaviorT2();
	private BTAIPlayerBehaviorT4 ref3 = new BTAIPlayerBehaviorT4();
	private BTAIPlayerBehaviorT0 ref4 = new BTAIPlayerBehaviorT0();
	private BTAIPlayerBehaviorT3 ref5 = new BTAIPlayerBehaviorT3();
	private BTAIPlayerBehaviorT12 ref8 = new BTAIPlayerBehaviorT12();
	/// <summary>
	/// init10 is true while the next tick of action 24 in Tick10 will be its first. Tick10 clears
	/// it when the action returns Running, and Reset10 sets it again, so the action's init step
	/// runs once per run.
	/// </summary>
	private bool init10 = true;
	private BTAIPlayerBehaviorT14 ref11 = new BTAIPlayerBehaviorT14();
	/// <summary>
	/// init12 is the same first-tick flag for action 25, used by Tick12 and Reset12.
	/// </summary>
	private bool init12 = true;

	/// <summary>
	/// Each supported action has three forward fields: AIF for the init step, ATF for the tick step
	/// and ARF for the reset step. A null field makes TickAgent or ResetAgent fall back to the
	/// agent.
	/// </summary>
	TickForward AIFCalcAttackState, ATFCalcAttackState;
	ResetForward ARFCalcAttackState;
	TickForward AIFCalcDestinationUtility, ATFCalcDestinationUtility;
	ResetForward ARFCalcDestinationUtility;
	TickForward AIFCanEvade, ATFCanEvade;
	ResetForward ARFCanEvade;
	TickForward AIFCheckChaseState, ATFCheckChaseState;
	ResetForward ARFCheckChaseState;
	TickForward AIFCheckIncomingWeapon, ATFCheckIncomingWeapon;
	ResetForward ARFCheckIncomingWeapon;
	TickForward AIFCheckRunFromTargetState, ATFCheckRunFromTargetState;
	ResetForward ARFCheckRunFromTargetState;
	TickForward AIFCheckStateGetWeapon, ATFCheckStateGetWeapon;
	ResetForward ARFCheckStateGetWeapon;
	TickForward AIFCheckStatePunching, ATFCheckStatePunching;
	ResetForward ARFCheckStatePunching;
	TickForward AIFCheckStateStabbing, ATFCheckStateStabbing;
	ResetForward ARFCheckStateStabbing;
	TickForward AIFCheckStateSwinging, ATFCheckStateSwinging;
	ResetForward ARFCheckStateSwinging;
	TickForward AIFCheckStateThrow, ATFCheckStateThrow;
	ResetForward ARFCheckStateThrow;
	TickForward AIFDislodgeWeapon, ATFDislodgeWeapon;
	ResetForward ARFDislodgeWeapon;
	TickForward AIFDropWeapon, ATFDropWeapon;
	ResetForward ARFDropWeapon;
	TickForward AIFEvade, ATFEvade;
	ResetForward ARFEvade;
	TickForward AIFIdle, ATFIdle;
	ResetForward ARFIdle;
	TickForward AIFInitializeCleave, ATFInitializeCleave;
	ResetForward ARFInitializeCleave;
	TickForward AIFIsEvadeRunning, ATFIsEvadeRunning;
	ResetForward ARFIsEvadeRunning;
	TickForward AIFIsWeaponCleaved, ATFIsWeaponCleaved;
	ResetForward ARFIsWeaponCleaved;
	TickForward AIFPickupWeapon, ATFPickupWeapon;
	ResetForward ARFPickupWeapon;
	TickForward AIFPirouette, ATFPirouette;
	ResetForward ARFPirouette;
	TickForward AIFRandomizeTargetMovePosition, ATFRandomizeTargetMovePosition;
	ResetForward ARFRandomizeTargetMovePosition;
	TickForward AIFReleaseWeapon, ATFReleaseWeapon;
	ResetForward ARFReleaseWeapon;
	TickForward AIFRunFromTarget, ATFRunFromTarget;
	ResetForward ARFRunFromTarget;
	TickForward AIFSetTargetWeapon, ATFSetTargetWeapon;
	ResetForward ARFSetTargetWeapon;
	TickForward AIFStab, ATFStab;
	ResetForward ARFStab;
	TickForward AIFStartPunching, ATFStartPunching;
	ResetForward ARFStartPunching;
	/// <summary>
	/// This constructor only calls Core.Init. It does not register with the debugger, call Init or
	/// bind forwards, so m_DidRegisterDebug stays false and SetActiveComponent skips
	/// Debugging.Update.
	/// </summary>
	internal BTAIPlayerBehaviorT5() {
		Core.Init();
	}


	/// <summary>
	/// These are the 26 action ids the tree handles. They match the case labels of TickAgent,
	/// ResetAgent and the three Set*Forward methods, so a new action must be added there as well as
	/// to the forward fields, ResetForwards and ReflectForwards.
	/// </summary>
	private static int[] sa = {24,25,26,27,29,30,31,32,33,34,35,37,38,39,41,42,44,45,47,48,49,50,55,58,59,60};
	/// <summary>
	/// This is the enum type the supported ids belong to. TickAgent casts an id to it to get the
	/// action name used for debugger overrides.
	/// </summary>
	public override Type LibraryActions { get { return typeof(BLAIPlayerBehavior.ActionType); } }
	public override int[] SupportedActions { get { return sa; } }
	public override float Frequency { get { return 1.0f; } }
	/// <summary>
	/// ToString returns this same path-like name.
	/// </summary>
	public override string Name { get { return "Character/Player/BasicBehavior"; } }
	public override string ToString() { return Name; }
	public override int DataSize { get { return 729; } }
	/// <summary>
	/// The finalizer unregisters from the debugger for every instance, including ones built by the
	/// parameterless constructor, which never registered.
	/// </summary>
	~BTAIPlayerBehaviorT5() {
		Debugger.Debugging.Unregister(this);
	}

	public override bool DebugAvailable { get { return true; } }

	/// <summary>
	/// The asset bytes are requested from the library on each access, passing index 5 and this
	/// instance.
	/// </summary>
	public override byte[] AssetData { get { return BLAIPlayerBehavior.TreeAssetData(5, this); } }

	/// <summary>
	/// The node methods read and write Plugged on the sender tree when a debugger break is hit.
	/// </summary>
	public override bool Plugged {
		get { return m_Plugged; }
		set { m_Plugged = value; }
	}


	/// <summary>
	/// This records which node is executing. For nodes backed by a reference tree it sets
	/// ActiveReferenceTree to that instance; composite and action nodes (1, 6, 7, 9, 10, 12) fall
	/// to the default case and set it to null.
	/// </summary>
	private void SetActiveComponent(int id) {
		ActiveComponent = id;


		switch(id) {
			case 0: ActiveReferenceTree = ref0; break;
			case 2: ActiveReferenceTree = ref2; break;
			case 3: ActiveReferenceTree = ref3; break;
			case 4: ActiveReferenceTree = ref4; break;
			case 5: ActiveReferenceTree = ref5; break;
			case 8: ActiveReferenceTree = ref8; break;
			case 11: ActiveReferenceTree = ref11; break;
			default: ActiveReferenceTree = null; break;
		}
		// A reference tree whose ID is 0 is registered with the debugger here. This repeats each
		// time its node becomes active while its ID is still 0.
		if(ActiveReferenceTree != null && ActiveReferenceTree.ID == 0) {
			Debugger.Debugging.RegisterReferenceTree(ActiveReferenceTree);
		}
		// The debugger is told about the new active component only if the main constructor
		// registered this tree.
		if(m_DidRegisterDebug) {
			Debugger.Debugging.Update(this);
		}
	}
	/// <summary>
	/// Tick evaluates the root once and returns its result: Running keeps node state for the next
	/// call, while Success or Failure means the root has already reset itself.
	/// </summary>
	public override BehaveResult Tick(IAgent agent, Tree sender, object data) {
		// Setting TickActive first makes any Reset call during Tick9 only set ResetRequest, so
		// node fields are not wiped while the traversal is still walking them.
		TickActive = true;
		ActiveAgent = agent;
		ActiveData = data;
		// The tick time is stamped before the evaluation starts.
		LastTickTime = Resources.Time;
		// The nodes read the agent and data from sender.ActiveAgent and sender.ActiveData, not
		// from the fields of this instance set just above.
		var state = Tick9(sender);
		// The agent and data are cleared even when the root returns Running, so they are only
		// visible during an evaluation.
		ActiveData = null; ActiveAgent = null;
		TickActive = false;
		// A reset requested during the traversal is carried out now, with the same agent, sender
		// and data. TickActive is already false, so Reset takes its immediate branch.
		if(ResetRequest) {
			Reset(agent, sender, data);
		}
		return state;
	}
	/// <summary>
	/// Reset clears all node state at once when no tick is running. During a tick it only records
	/// the request, which Tick honours after Tick9 returns.
	/// </summary>
	public override void Reset(IAgent agent, Tree sender, object data) {
		if(TickActive) {
			ResetRequest = true;
		} else {
			ResetRequest = false;
			ActiveAgent = agent;
			ActiveData = data;

			// Reset9 cascades down the whole tree. Each node resets only if its rst flag shows it
			// was ticked since its last reset.
			Reset9(sender);

			ActiveData = null;
			ActiveAgent = null;
			// These are the same idle values the main constructor sets.
			LastTickedAction = LastTicked = 61;
			LastTickedDecorator = 62;
			ActiveContext = 22;
		}
	}
	/// <summary>
	/// TickAgent runs one step of a leaf action by id. When init is true, the action's init step
	/// runs first, and a Failure from it skips the tick step. Each step prefers the forward
	/// delegate, then the blueprint's typed method, and the tick step finally falls back to the
	/// generic agent Tick. Example: id 24, init true, no forwards, blueprint agent:
	/// InitCalcAttackStateAction returns Running, so execution continues to
	/// TickCalcAttackStateAction, whose Success becomes the result.
	/// </summary>
	public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter) {
		// state starts as Success. If init is true but there is neither an init forward nor a
		// blueprint agent, the init step counts as passed and the tick step still runs.
		var state = BehaveResult.Success;
		// The id, init flag and parameters are published on this tree for the duration of the call
		// and restored after the switch.
		ActiveID = id;
		TickInit = init;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;

		switch(id) {
			// Id 24 is the action that Tick10 passes in this file.
			case 24 /*CalcAttackStateAction*/:
				if(init) {
					if(AIFCalcAttackState != null) {
						state = AIFCalcAttackState(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCalcAttackStateAction(sender);
					}
					// A failed init leaves state as Failure and breaks out without running the
					// tick step. The debugger override check after the switch still applies.
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCalcAttackState != null) {
					state = ATFCalcAttackState(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCalcAttackStateAction(sender);
				} else {
					// The generic fallback receives only the sender tree, not the action id.
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			// Id 25 is the action that Tick12 passes in this file.
			case 25 /*CalcDestinationUtilityAction*/:
				if(init) {
					if(AIFCalcDestinationUtility != null) {
						state = AIFCalcDestinationUtility(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCalcDestinationUtilityAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCalcDestinationUtility != null) {
					state = ATFCalcDestinationUtility(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCalcDestinationUtilityAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			// This case and all the following ones repeat the init-then-tick pattern of case 24,
			// each with its own forward fields and blueprint methods.
			case 26 /*CanEvadeAction*/:
				if(init) {
					if(AIFCanEvade != null) {
						state = AIFCanEvade(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCanEvadeAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCanEvade != null) {
					state = ATFCanEvade(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCanEvadeAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 27 /*CheckChaseStateAction*/:
				if(init) {
					if(AIFCheckChaseState != null) {
						state = AIFCheckChaseState(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCheckChaseStateAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCheckChaseState != null) {
					state = ATFCheckChaseState(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCheckChaseStateAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 29 /*CheckIncomingWeaponAction*/:
				if(init) {
					if(AIFCheckIncomingWeapon != null) {
						state = AIFCheckIncomingWeapon(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCheckIncomingWeaponAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCheckIncomingWeapon != null) {
					state = ATFCheckIncomingWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCheckIncomingWeaponAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 30 /*CheckRunFromTargetStateAction*/:
				if(init) {
					if(AIFCheckRunFromTargetState != null) {
						state = AIFCheckRunFromTargetState(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCheckRunFromTargetStateAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCheckRunFromTargetState != null) {
					state = ATFCheckRunFromTargetState(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCheckRunFromTargetStateAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 31 /*CheckStateGetWeaponAction*/:
				if(init) {
					if(AIFCheckStateGetWeapon != null) {
						state = AIFCheckStateGetWeapon(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCheckStateGetWeaponAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCheckStateGetWeapon != null) {
					state = ATFCheckStateGetWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCheckStateGetWeaponAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 32 /*CheckStatePunchingAction*/:
				if(init) {
					if(AIFCheckStatePunching != null) {
						state = AIFCheckStatePunching(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCheckStatePunchingAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCheckStatePunching != null) {
					state = ATFCheckStatePunching(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCheckStatePunchingAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 33 /*CheckStateStabbingAction*/:
				if(init) {
					if(AIFCheckStateStabbing != null) {
						state = AIFCheckStateStabbing(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCheckStateStabbingAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCheckStateStabbing != null) {
					state = ATFCheckStateStabbing(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCheckStateStabbingAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 34 /*CheckStateSwingingAction*/:
				if(init) {
					if(AIFCheckStateSwinging != null) {
						state = AIFCheckStateSwinging(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCheckStateSwingingAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCheckStateSwinging != null) {
					state = ATFCheckStateSwinging(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCheckStateSwingingAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 35 /*CheckStateThrowAction*/:
				if(init) {
					if(AIFCheckStateThrow != null) {
						state = AIFCheckStateThrow(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitCheckStateThrowAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFCheckStateThrow != null) {
					state = ATFCheckStateThrow(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickCheckStateThrowAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 37 /*DislodgeWeaponAction*/:
				if(init) {
					if(AIFDislodgeWeapon != null) {
						state = AIFDislodgeWeapon(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitDislodgeWeaponAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFDislodgeWeapon != null) {
					state = ATFDislodgeWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickDislodgeWeaponAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 38 /*DropWeaponAction*/:
				if(init) {
					if(AIFDropWeapon != null) {
						state = AIFDropWeapon(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitDropWeaponAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFDropWeapon != null) {
					state = ATFDropWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickDropWeaponAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 39 /*EvadeAction*/:
				if(init) {
					if(AIFEvade != null) {
						state = AIFEvade(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitEvadeAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFEvade != null) {
					state = ATFEvade(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickEvadeAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			// Like every other case here, this one breaks with Failure if its init step fails and
			// otherwise returns whatever the tick step reports.
			case 41 /*IdleAction*/:
				if(init) {
					if(AIFIdle != null) {
						state = AIFIdle(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitIdleAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFIdle != null) {
					state = ATFIdle(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickIdleAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 42 /*InitializeCleaveAction*/:
				if(init) {
					if(AIFInitializeCleave != null) {
						state = AIFInitializeCleave(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitInitializeCleaveAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFInitializeCleave != null) {
					state = ATFInitializeCleave(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickInitializeCleaveAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 44 /*IsEvadeRunningAction*/:
				if(init) {
					if(AIFIsEvadeRunning != null) {
						state = AIFIsEvadeRunning(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitIsEvadeRunningAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFIsEvadeRunning != null) {
					state = ATFIsEvadeRunning(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickIsEvadeRunningAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 45 /*IsWeaponCleavedAction*/:
				if(init) {
					if(AIFIsWeaponCleaved != null) {
						state = AIFIsWeaponCleaved(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitIsWeaponCleavedAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFIsWeaponCleaved != null) {
					state = ATFIsWeaponCleaved(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickIsWeaponCleavedAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 47 /*PickupWeaponAction*/:
				if(init) {
					if(AIFPickupWeapon != null) {
						state = AIFPickupWeapon(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitPickupWeaponAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFPickupWeapon != null) {
					state = ATFPickupWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickPickupWeaponAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 48 /*PirouetteAction*/:
				if(init) {
					if(AIFPirouette != null) {
						state = AIFPirouette(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitPirouetteAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFPirouette != null) {
					state = ATFPirouette(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickPirouetteAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 49 /*RandomizeTargetMovePositionAction*/:
				if(init) {
					if(AIFRandomizeTargetMovePosition != null) {
						state = AIFRandomizeTargetMovePosition(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitRandomizeTargetMovePositionAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFRandomizeTargetMovePosition != null) {
					state = ATFRandomizeTargetMovePosition(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickRandomizeTargetMovePositionAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 50 /*ReleaseWeaponAction*/:
				if(init) {
					if(AIFReleaseWeapon != null) {
						state = AIFReleaseWeapon(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitReleaseWeaponAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFReleaseWeapon != null) {
					state = ATFReleaseWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickReleaseWeaponAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 55 /*RunFromTargetAction*/:
				if(init) {
					if(AIFRunFromTarget != null) {
						state = AIFRunFromTarget(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitRunFromTargetAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFRunFromTarget != null) {
					state = ATFRunFromTarget(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickRunFromTargetAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 58 /*SetTargetWeaponAction*/:
				if(init) {
					if(AIFSetTargetWeapon != null) {
						state = AIFSetTargetWeapon(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitSetTargetWeaponAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFSetTargetWeapon != null) {
					state = ATFSetTargetWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickSetTargetWeaponAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 59 /*StabAction*/:
				if(init) {
					if(AIFStab != null) {
						state = AIFStab(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitStabAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFStab != null) {
					state = ATFStab(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickStabAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			case 60 /*StartPunchingAction*/:
				if(init) {
					if(AIFStartPunching != null) {
						state = AIFStartPunching(sender);
					} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
						state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)sender.ActiveAgent)
								.InitStartPunchingAction(sender);
					}
					if(state == BehaveResult.Failure) {
						break;
					}
				}
				if(ATFStartPunching != null) {
					state = ATFStartPunching(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					state = ((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent))
							.TickStartPunchingAction(sender);
				} else {
					state = sender.ActiveAgent.Tick(sender);
				}
				break;
			// An id outside the supported set is logged and fails. It is not forwarded anywhere.
			default:
				Resources.LogError("Tree evaluation error: Invalid ID: " + id);
				state = BehaveResult.Failure;
				break;
		}

		// The idle ActiveID and empty parameters are restored whatever the result, including after
		// an unknown id.
		ActiveID = 61;
		ActiveStringParameter = string.Empty;
		ActiveFloatParameter = 0.0f;
		// For ids the library reports as actions, the id is turned into its enum name. A debugger
		// override registered for that name on the sender replaces the computed result, even when
		// the init step failed.
		if(BLAIPlayerBehavior.IsAction(id)) {
			var action = ((BLAIPlayerBehavior.ActionType)id).ToString();
			if(Debugger.Debugging.HasOverride(sender, action)) {
				state = Debugger.Debugging.GetOverride(sender, action);
			}
		}
		return state;
	}

	/// <summary>
	/// ResetAgent resets a leaf action by id with the same priority as TickAgent: the reset forward
	/// first, then the blueprint's typed Reset method, then the generic agent Reset. There is no
	/// default case, so an unknown id only sets and then restores ActiveID and the parameters.
	/// </summary>
	public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter) {
		ActiveID = id;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;


		switch(id) {
			// Reset10 reaches this case through sender.ResetAgent after action 24 finishes or its
			// branch is reset.
			case 24 /*CalcAttackStateAction*/:
				if(ARFCalcAttackState != null) {
					ARFCalcAttackState(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCalcAttackStateAction(sender);
				} else {
					// For a non-blueprint agent with no reset forward, the agent's generic Reset
					// gets only the sender tree.
					sender.ActiveAgent.Reset(sender);
				}
				break;
			// Reset12 reaches this case for action 25.
			case 25 /*CalcDestinationUtilityAction*/:
				if(ARFCalcDestinationUtility != null) {
					ARFCalcDestinationUtility(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCalcDestinationUtilityAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			// This case and all the following ones repeat the forward, typed, generic order of
			// case 24, with their own names.
			case 26 /*CanEvadeAction*/:
				if(ARFCanEvade != null) {
					ARFCanEvade(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCanEvadeAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 27 /*CheckChaseStateAction*/:
				if(ARFCheckChaseState != null) {
					ARFCheckChaseState(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCheckChaseStateAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 29 /*CheckIncomingWeaponAction*/:
				if(ARFCheckIncomingWeapon != null) {
					ARFCheckIncomingWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCheckIncomingWeaponAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 30 /*CheckRunFromTargetStateAction*/:
				if(ARFCheckRunFromTargetState != null) {
					ARFCheckRunFromTargetState(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCheckRunFromTargetStateAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 31 /*CheckStateGetWeaponAction*/:
				if(ARFCheckStateGetWeapon != null) {
					ARFCheckStateGetWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCheckStateGetWeaponAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 32 /*CheckStatePunchingAction*/:
				if(ARFCheckStatePunching != null) {
					ARFCheckStatePunching(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCheckStatePunchingAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 33 /*CheckStateStabbingAction*/:
				if(ARFCheckStateStabbing != null) {
					ARFCheckStateStabbing(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCheckStateStabbingAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 34 /*CheckStateSwingingAction*/:
				if(ARFCheckStateSwinging != null) {
					ARFCheckStateSwinging(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCheckStateSwingingAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 35 /*CheckStateThrowAction*/:
				if(ARFCheckStateThrow != null) {
					ARFCheckStateThrow(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetCheckStateThrowAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 37 /*DislodgeWeaponAction*/:
				if(ARFDislodgeWeapon != null) {
					ARFDislodgeWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetDislodgeWeaponAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 38 /*DropWeaponAction*/:
				if(ARFDropWeapon != null) {
					ARFDropWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetDropWeaponAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 39 /*EvadeAction*/:
				if(ARFEvade != null) {
					ARFEvade(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetEvadeAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 41 /*IdleAction*/:
				if(ARFIdle != null) {
					ARFIdle(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetIdleAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 42 /*InitializeCleaveAction*/:
				if(ARFInitializeCleave != null) {
					ARFInitializeCleave(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetInitializeCleaveAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 44 /*IsEvadeRunningAction*/:
				if(ARFIsEvadeRunning != null) {
					ARFIsEvadeRunning(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetIsEvadeRunningAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 45 /*IsWeaponCleavedAction*/:
				if(ARFIsWeaponCleaved != null) {
					ARFIsWeaponCleaved(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetIsWeaponCleavedAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 47 /*PickupWeaponAction*/:
				if(ARFPickupWeapon != null) {
					ARFPickupWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetPickupWeaponAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 48 /*PirouetteAction*/:
				if(ARFPirouette != null) {
					ARFPirouette(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetPirouetteAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 49 /*RandomizeTargetMovePositionAction*/:
				if(ARFRandomizeTargetMovePosition != null) {
					ARFRandomizeTargetMovePosition(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetRandomizeTargetMovePositionAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 50 /*ReleaseWeaponAction*/:
				if(ARFReleaseWeapon != null) {
					ARFReleaseWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetReleaseWeaponAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 55 /*RunFromTargetAction*/:
				if(ARFRunFromTarget != null) {
					ARFRunFromTarget(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetRunFromTargetAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 58 /*SetTargetWeaponAction*/:
				if(ARFSetTargetWeapon != null) {
					ARFSetTargetWeapon(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetSetTargetWeaponAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 59 /*StabAction*/:
				if(ARFStab != null) {
					ARFStab(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetStabAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
			case 60 /*StartPunchingAction*/:
				if(ARFStartPunching != null) {
					ARFStartPunching(sender);
				} else if(sender.ActiveAgent is BAAIPlayerBehavior_AIPlayerBotBlueprint) {
					((BAAIPlayerBehavior_AIPlayerBotBlueprint)(sender.ActiveAgent)).ResetStartPunchingAction(sender);
				} else {
					sender.ActiveAgent.Reset(sender);
				}
				break;
		}

		// These are the same idle values TickAgent restores, so ActiveID is 61 again after every
		// reset call.
		ActiveID = 61;
		ActiveStringParameter = string.Empty;
		ActiveFloatParameter = 0.0f;
	}
	/// <summary>
	/// SetInitForward stores or replaces the init delegate for a supported id and returns true. For
	/// any other id it stores nothing and returns false. Passing null restores the fallback path in
	/// TickAgent.
	/// </summary>
	public override bool SetInitForward(int id, TickForward forward) {
		switch(id) {
			case 24 /*CalcAttackStateAction*/: AIFCalcAttackState = forward; break;
			case 25 /*CalcDestinationUtilityAction*/: AIFCalcDestinationUtility = forward; break;
			case 26 /*CanEvadeAction*/: AIFCanEvade = forward; break;
			case 27 /*CheckChaseStateAction*/: AIFCheckChaseState = forward; break;
			case 29 /*CheckIncomingWeaponAction*/: AIFCheckIncomingWeapon = forward; break;
			case 30 /*CheckRunFromTargetStateAction*/: AIFCheckRunFromTargetState = forward; break;
			case 31 /*CheckStateGetWeaponAction*/: AIFCheckStateGetWeapon = forward; break;
			case 32 /*CheckStatePunchingAction*/: AIFCheckStatePunching = forward; break;
			case 33 /*CheckStateStabbingAction*/: AIFCheckStateStabbing = forward; break;
			case 34 /*CheckStateSwingingAction*/: AIFCheckStateSwinging = forward; break;
			case 35 /*CheckStateThrowAction*/: AIFCheckStateThrow = forward; break;
			case 37 /*DislodgeWeaponAction*/: AIFDislodgeWeapon = forward; break;
			case 38 /*DropWeaponAction*/: AIFDropWeapon = forward; break;
			case 39 /*EvadeAction*/: AIFEvade = forward; break;
			case 41 /*IdleAction*/: AIFIdle = forward; break;
			case 42 /*InitializeCleaveAction*/: AIFInitializeCleave = forward; break;
			case 44 /*IsEvadeRunningAction*/: AIFIsEvadeRunning = forward; break;
			case 45 /*IsWeaponCleavedAction*/: AIFIsWeaponCleaved = forward; break;
			case 47 /*PickupWeaponAction*/: AIFPickupWeapon = forward; break;
			case 48 /*PirouetteAction*/: AIFPirouette = forward; break;
			case 49 /*RandomizeTargetMovePositionAction*/: AIFRandomizeTargetMovePosition = forward; break;
			case 50 /*ReleaseWeaponAction*/: AIFReleaseWeapon = forward; break;
			case 55 /*RunFromTargetAction*/: AIFRunFromTarget = forward; break;
			case 58 /*SetTargetWeaponAction*/: AIFSetTargetWeapon = forward; break;
			case 59 /*StabAction*/: AIFStab = forward; break;
			case 60 /*StartPunchingAction*/: AIFStartPunching = forward; break;
			default: return false;
		}
		return true;
	}
	/// <summary>
	/// SetTickForward works the same way for the tick delegates read by TickAgent; a null forward
	/// makes that action use the typed or generic tick again.
	/// </summary>
	public override bool SetTickForward(int id, TickForward forward) {
		switch(id) {
			case 24 /*CalcAttackStateAction*/: ATFCalcAttackState = forward; break;
			case 25 /*CalcDestinationUtilityAction*/: ATFCalcDestinationUtility = forward; break;
			case 26 /*CanEvadeAction*/: ATFCanEvade = forward; break;
			case 27 /*CheckChaseStateAction*/: ATFCheckChaseState = forward; break;
			case 29 /*CheckIncomingWeaponAction*/: ATFCheckIncomingWeapon = forward; break;
			case 30 /*CheckRunFromTargetStateAction*/: ATFCheckRunFromTargetState = forward; break;
			case 31 /*CheckStateGetWeaponAction*/: ATFCheckStateGetWeapon = forward; break;
			case 32 /*CheckStatePunchingAction*/: ATFCheckStatePunching = forward; break;
			case 33 /*CheckStateStabbingAction*/: ATFCheckStateStabbing = forward; break;
			case 34 /*CheckStateSwingingAction*/: ATFCheckStateSwinging = forward; break;
			case 35 /*CheckStateThrowAction*/: ATFCheckStateThrow = forward; break;
			case 37 /*DislodgeWeaponAction*/: ATFDislodgeWeapon = forward; break;
			case 38 /*DropWeaponAction*/: ATFDropWeapon = forward; break;
			case 39 /*EvadeAction*/: ATFEvade = forward; break;
			case 41 /*IdleAction*/: ATFIdle = forward; break;
			case 42 /*InitializeCleaveAction*/: ATFInitializeCleave = forward; break;
			case 44 /*IsEvadeRunningAction*/: ATFIsEvadeRunning = forward; break;
			case 45 /*IsWeaponCleavedAction*/: ATFIsWeaponCleaved = forward; break;
			case 47 /*PickupWeaponAction*/: ATFPickupWeapon = forward; break;
			case 48 /*PirouetteAction*/: ATFPirouette = forward; break;
			case 49 /*RandomizeTargetMovePositionAction*/: ATFRandomizeTargetMovePosition = forward; break;
			case 50 /*ReleaseWeaponAction*/: ATFReleaseWeapon = forward; break;
			case 55 /*RunFromTargetAction*/: ATFRunFromTarget = forward; break;
			case 58 /*SetTargetWeaponAction*/: ATFSetTargetWeapon = forward; break;
			case 59 /*StabAction*/: ATFStab = forward; break;
			case 60 /*StartPunchingAction*/: ATFStartPunching = forward; break;
			default: return false;
		}
		return true;
	}
	/// <summary>
	/// SetResetForward works the same way for the reset delegates read by ResetAgent.
	/// </summary>
	public override bool SetResetForward(int id, ResetForward forward) {
		switch(id) {
			case 24 /*CalcAttackStateAction*/: ARFCalcAttackState = forward; break;
			case 25 /*CalcDestinationUtilityAction*/: ARFCalcDestinationUtility = forward; break;
			case 26 /*CanEvadeAction*/: ARFCanEvade = forward; break;
			case 27 /*CheckChaseStateAction*/: ARFCheckChaseState = forward; break;
			case 29 /*CheckIncomingWeaponAction*/: ARFCheckIncomingWeapon = forward; break;
			case 30 /*CheckRunFromTargetStateAction*/: ARFCheckRunFromTargetState = forward; break;
			case 31 /*CheckStateGetWeaponAction*/: ARFCheckStateGetWeapon = forward; break;
			case 32 /*CheckStatePunchingAction*/: ARFCheckStatePunching = forward; break;
			case 33 /*CheckStateStabbingAction*/: ARFCheckStateStabbing = forward; break;
			case 34 /*CheckStateSwingingAction*/: ARFCheckStateSwinging = forward; break;
			case 35 /*CheckStateThrowAction*/: ARFCheckStateThrow = forward; break;
			case 37 /*DislodgeWeaponAction*/: ARFDislodgeWeapon = forward; break;
			case 38 /*DropWeaponAction*/: ARFDropWeapon = forward; break;
			case 39 /*EvadeAction*/: ARFEvade = forward; break;
			case 41 /*IdleAction*/: ARFIdle = forward; break;
			case 42 /*InitializeCleaveAction*/: ARFInitializeCleave = forward; break;
			case 44 /*IsEvadeRunningAction*/: ARFIsEvadeRunning = forward; break;
			case 45 /*IsWeaponCleavedAction*/: ARFIsWeaponCleaved = forward; break;
			case 47 /*PickupWeaponAction*/: ARFPickupWeapon = forward; break;
			case 48 /*PirouetteAction*/: ARFPirouette = forward; break;
			case 49 /*RandomizeTargetMovePositionAction*/: ARFRandomizeTargetMovePosition = forward; break;
			case 50 /*ReleaseWeaponAction*/: ARFReleaseWeapon = forward; break;
			case 55 /*RunFromTargetAction*/: ARFRunFromTarget = forward; break;
			case 58 /*SetTargetWeaponAction*/: ARFSetTargetWeapon = forward; break;
			case 59 /*StabAction*/: ARFStab = forward; break;
			case 60 /*StartPunchingAction*/: ARFStartPunching = forward; break;
			default: return false;
		}
		return true;
	}
	/// <summary>
	/// ResetForwards passes each of the 78 forward fields (26 actions times init, tick and reset)
	/// by ref to Resources.ClearDelegate together with target, so that helper can change the stored
	/// delegate in place.
	/// </summary>
	public override void ResetForwards(object target) {
		Resources.ClearDelegate(ref AIFCalcAttackState, target);
		Resources.ClearDelegate(ref ATFCalcAttackState, target);
		Resources.ClearDelegate(ref ARFCalcAttackState, target);
		Resources.ClearDelegate(ref AIFCalcDestinationUtility, target);
		Resources.ClearDelegate(ref ATFCalcDestinationUtility, target);
		Resources.ClearDelegate(ref ARFCalcDestinationUtility, target);
		Resources.ClearDelegate(ref AIFCanEvade, target);
		Resources.ClearDelegate(ref ATFCanEvade, target);
		Resources.ClearDelegate(ref ARFCanEvade, target);
		Resources.ClearDelegate(ref AIFCheckChaseState, target);
		Resources.ClearDelegate(ref ATFCheckChaseState, target);
		Resources.ClearDelegate(ref ARFCheckChaseState, target);
		Resources.ClearDelegate(ref AIFCheckIncomingWeapon, target);
		Resources.ClearDelegate(ref ATFCheckIncomingWeapon, target);
		Resources.ClearDelegate(ref ARFCheckIncomingWeapon, target);
		Resources.ClearDelegate(ref AIFCheckRunFromTargetState, target);
		Resources.ClearDelegate(ref ATFCheckRunFromTargetState, target);
		Resources.ClearDelegate(ref ARFCheckRunFromTargetState, target);
		Resources.ClearDelegate(ref AIFCheckStateGetWeapon, target);
		Resources.ClearDelegate(ref ATFCheckStateGetWeapon, target);
		Resources.ClearDelegate(ref ARFCheckStateGetWeapon, target);
		Resources.ClearDelegate(ref AIFCheckStatePunching, target);
		Resources.ClearDelegate(ref ATFCheckStatePunching, target);
		Resources.ClearDelegate(ref ARFCheckStatePunching, target);
		Resources.ClearDelegate(ref AIFCheckStateStabbing, target);
		Resources.ClearDelegate(ref ATFCheckStateStabbing, target);
		Resources.ClearDelegate(ref ARFCheckStateStabbing, target);
		Resources.ClearDelegate(ref AIFCheckStateSwinging, target);
		Resources.ClearDelegate(ref ATFCheckStateSwinging, target);
		Resources.ClearDelegate(ref ARFCheckStateSwinging, target);
		Resources.ClearDelegate(ref AIFCheckStateThrow, target);
		Resources.ClearDelegate(ref ATFCheckStateThrow, target);
		Resources.ClearDelegate(ref ARFCheckStateThrow, target);
		Resources.ClearDelegate(ref AIFDislodgeWeapon, target);
		Resources.ClearDelegate(ref ATFDislodgeWeapon, target);
		Resources.ClearDelegate(ref ARFDislodgeWeapon, target);
		Resources.ClearDelegate(ref AIFDropWeapon, target);
		Resources.ClearDelegate(ref ATFDropWeapon, target);
		Resources.ClearDelegate(ref ARFDropWeapon, target);
		Resources.ClearDelegate(ref AIFEvade, target);
		Resources.ClearDelegate(ref ATFEvade, target);
		Resources.ClearDelegate(ref ARFEvade, target);
		Resources.ClearDelegate(ref AIFIdle, target);
		Resources.ClearDelegate(ref ATFIdle, target);
		Resources.ClearDelegate(ref ARFIdle, target);
		Resources.ClearDelegate(ref AIFInitializeCleave, target);
		Resources.ClearDelegate(ref ATFInitializeCleave, target);
		Resources.ClearDelegate(ref ARFInitializeCleave, target);
		Resources.ClearDelegate(ref AIFIsEvadeRunning, target);
		Resources.ClearDelegate(ref ATFIsEvadeRunning, target);
		Resources.ClearDelegate(ref ARFIsEvadeRunning, target);
		Resources.ClearDelegate(ref AIFIsWeaponCleaved, target);
		Resources.ClearDelegate(ref ATFIsWeaponCleaved, target);
		Resources.ClearDelegate(ref ARFIsWeaponCleaved, target);
		Resources.ClearDelegate(ref AIFPickupWeapon, target);
		Resources.ClearDelegate(ref ATFPickupWeapon, target);
		Resources.ClearDelegate(ref ARFPickupWeapon, target);
		Resources.ClearDelegate(ref AIFPirouette, target);
		Resources.ClearDelegate(ref ATFPirouette, target);
		Resources.ClearDelegate(ref ARFPirouette, target);
		Resources.ClearDelegate(ref AIFRandomizeTargetMovePosition, target);
		Resources.ClearDelegate(ref ATFRandomizeTargetMovePosition, target);
		Resources.ClearDelegate(ref ARFRandomizeTargetMovePosition, target);
		Resources.ClearDelegate(ref AIFReleaseWeapon, target);
		Resources.ClearDelegate(ref ATFReleaseWeapon, target);
		Resources.ClearDelegate(ref ARFReleaseWeapon, target);
		Resources.ClearDelegate(ref AIFRunFromTarget, target);
		Resources.ClearDelegate(ref ATFRunFromTarget, target);
		Resources.ClearDelegate(ref ARFRunFromTarget, target);
		Resources.ClearDelegate(ref AIFSetTargetWeapon, target);
		Resources.ClearDelegate(ref ATFSetTargetWeapon, target);
		Resources.ClearDelegate(ref ARFSetTargetWeapon, target);
		Resources.ClearDelegate(ref AIFStab, target);
		Resources.ClearDelegate(ref ATFStab, target);
		Resources.ClearDelegate(ref ARFStab, target);
		Resources.ClearDelegate(ref AIFStartPunching, target);
		Resources.ClearDelegate(ref ATFStartPunching, target);
		Resources.ClearDelegate(ref ARFStartPunching, target);

	}
	/// <summary>
	/// ReflectForwards does nothing for a null target. Otherwise it hands each supported id and its
	/// action name to the base-class reflection helper, covering the same 26 ids as sa.
	/// </summary>
	public override void ReflectForwards(object target) {
		if(target == null) {
			return;
		}
		base.ReflectForwards(target, 24, "CalcAttackStateAction");
		base.ReflectForwards(target, 25, "CalcDestinationUtilityAction");
		base.ReflectForwards(target, 26, "CanEvadeAction");
		base.ReflectForwards(target, 27, "CheckChaseStateAction");
		base.ReflectForwards(target, 29, "CheckIncomingWeaponAction");
		base.ReflectForwards(target, 30, "CheckRunFromTargetStateAction");
		base.ReflectForwards(target, 31, "CheckStateGetWeaponAction");
		base.ReflectForwards(target, 32, "CheckStatePunchingAction");
		base.ReflectForwards(target, 33, "CheckStateStabbingAction");
		base.ReflectForwards(target, 34, "CheckStateSwingingAction");
		base.ReflectForwards(target, 35, "CheckStateThrowAction");
		base.ReflectForwards(target, 37, "DislodgeWeaponAction");
		base.ReflectForwards(target, 38, "DropWeaponAction");
		base.ReflectForwards(target, 39, "EvadeAction");
		base.ReflectForwards(target, 41, "IdleAction");
		base.ReflectForwards(target, 42, "InitializeCleaveAction");
		base.ReflectForwards(target, 44, "IsEvadeRunningAction");
		base.ReflectForwards(target, 45, "IsWeaponCleavedAction");
		base.ReflectForwards(target, 47, "PickupWeaponAction");
		base.ReflectForwards(target, 48, "PirouetteAction");
		base.ReflectForwards(target, 49, "RandomizeTargetMovePositionAction");
		base.ReflectForwards(target, 50, "ReleaseWeaponAction");
		base.ReflectForwards(target, 55, "RunFromTargetAction");
		base.ReflectForwards(target, 58, "SetTargetWeaponAction");
		base.ReflectForwards(target, 59, "StabAction");
		base.ReflectForwards(target, 60, "StartPunchingAction");

	}

	/// <summary>
	/// Each rstN flag is set when node N is ticked and cleared by ResetN, which returns early while
	/// it is false. A node that already reset itself on Success or Failure is therefore not reset
	/// again when its parent resets.
	/// </summary>
	bool rst0;
	/// <summary>
	/// Tick0 is a leaf that ticks ref0 with the sender's agent and data. It passes through Running,
	/// and on Success or Failure it resets ref0 before returning the same result.
	/// </summary>
	private BehaveResult Tick0(Tree sender) {
		rst0 = true;
		SetActiveComponent(0);
		// This debugger break pattern appears in every TickN. If a break is wanted at this node
		// and the sender is plugged, the sender is unplugged and the node returns Running without
		// doing its work. If the sender was already unplugged, the node continues normally.
		if(Debugger.Debugging.ShouldBreak(this, 0)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}


		// The reference tree's parameter is written before every tick, so it holds 5.0 whenever
		// ref0 evaluates.
		ref0.c1p0 = (float)5.0;
		switch(ref0.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			// On completion ref0 is reset right away, so the next time this node runs the subtree
			// starts from the beginning.
			case BehaveResult.Success: Reset0(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset0(sender); return BehaveResult.Failure;
			default: return BehaveResult.Running;
		}

	}

	/// <summary>
	/// Reset0 resets ref0 only if node 0 was ticked since its last reset.
	/// </summary>
	private void Reset0(Tree sender) {
		if(rst0 == false) {
			return;
		}

		ref0.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst0 = false;
	}
	bool rst1;
	/// <summary>
	/// idx1 is the index of the child of node 1 currently being tried. It is 0 for Tick0 and 1 for
	/// Tick11, and Reset1 returns it to 0.
	/// </summary>
	int idx1 = 0;
	/// <summary>
	/// Tick1 tries Tick0 and then Tick11, one child per call. A Failure advances idx1 and returns
	/// Running, so the next child is first ticked on the following call. Any child's Success ends
	/// the node with Success. Example: Tick0 fails, idx1 becomes 1 and the node returns Running; on
	/// the next call Tick11 fails, idx1 becomes 2 (at least 2), and the node resets and fails.
	/// </summary>
	private BehaveResult Tick1(Tree sender) {
		rst1 = true;
		SetActiveComponent(1);
		if(Debugger.Debugging.ShouldBreak(this, 1)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}
		switch(idx1) {
			case 0:
				switch(Tick0(sender)) {
					case BehaveResult.Failure:
						idx1++;
						if(idx1 >= 2) {
							Reset1(sender);
							return BehaveResult.Failure;
						}
						break;
					case BehaveResult.Success: Reset1(sender); return BehaveResult.Success;
					default: return BehaveResult.Running;
				}
				// After a child failure that is not the last one, control falls through to the
				// Running return below.
				break;

			case 1:
				switch(Tick11(sender)) {
					case BehaveResult.Failure:
						idx1++;
						if(idx1 >= 2) {
							Reset1(sender);
							return BehaveResult.Failure;
						}
						break;
					case BehaveResult.Success: Reset1(sender); return BehaveResult.Success;
					default: return BehaveResult.Running;
				}
				break;

			// An out-of-range idx1 resets the node and fails.
			default:
				Reset1(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}

	/// <summary>
	/// Reset1 returns the index to 0 and resets both children. A child's reset does nothing if that
	/// child already reset itself.
	/// </summary>
	private void Reset1(Tree sender) {
		if(rst1 == false) {
			return;
		}
		idx1 = 0;
		Reset0(sender);
		Reset11(sender);
		rst1 = false;
	}
	bool rst2;
	/// <summary>
	/// Tick2 is a leaf that ticks ref2 and resets it on completion. It is the first choice of node
	/// 6.
	/// </summary>
	private BehaveResult Tick2(Tree sender) {
		rst2 = true;
		SetActiveComponent(2);
		if(Debugger.Debugging.ShouldBreak(this, 2)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}

		switch(ref2.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			case BehaveResult.Success: Reset2(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset2(sender); return BehaveResult.Failure;
			default: return BehaveResult.Running;
		}

	}

	/// <summary>
	/// Reset2 only resets ref2 if node 2 ran since its last reset.
	/// </summary>
	private void Reset2(Tree sender) {
		if(rst2 == false) {
			return;
		}

		ref2.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst2 = false;
	}
	bool rst3;
	/// <summary>
	/// Tick3 is a leaf that ticks ref3. It is the last of the four choices in node 6, despite its
	/// number.
	/// </summary>
	private BehaveResult Tick3(Tree sender) {
		rst3 = true;
		SetActiveComponent(3);
		if(Debugger.Debugging.ShouldBreak(this, 3)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}

		switch(ref3.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			case BehaveResult.Success: Reset3(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset3(sender); return BehaveResult.Failure;
			default: return BehaveResult.Running;
		}

	}

	/// <summary>
	/// Reset3 only resets ref3 if node 3 ran since its last reset.
	/// </summary>
	private void Reset3(Tree sender) {
		if(rst3 == false) {
			return;
		}

		ref3.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst3 = false;
	}
	bool rst4;
	/// <summary>
	/// Tick4 is a leaf that ticks ref4. It is the second choice of node 6.
	/// </summary>
	private BehaveResult Tick4(Tree sender) {
		rst4 = true;
		SetActiveComponent(4);
		if(Debugger.Debugging.ShouldBreak(this, 4)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}

		switch(ref4.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			case BehaveResult.Success: Reset4(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset4(sender); return BehaveResult.Failure;
			default: return BehaveResult.Running;
		}

	}

	/// <summary>
	/// Reset4 only resets ref4 if node 4 ran since its last reset.
	/// </summary>
	private void Reset4(Tree sender) {
		if(rst4 == false) {
			return;
		}

		ref4.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst4 = false;
	}
	bool rst5;
	/// <summary>
	/// Tick5 is a leaf that ticks ref5. It is the third choice of node 6.
	/// </summary>
	private BehaveResult Tick5(Tree sender) {
		rst5 = true;
		SetActiveComponent(5);
		if(Debugger.Debugging.ShouldBreak(this, 5)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}

		switch(ref5.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			case BehaveResult.Success: Reset5(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset5(sender); return BehaveResult.Failure;
			default: return BehaveResult.Running;
		}

	}

	/// <summary>
	/// Reset5 only resets ref5 if node 5 ran since its last reset.
	/// </summary>
	private void Reset5(Tree sender) {
		if(rst5 == false) {
			return;
		}

		ref5.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst5 = false;
	}
	bool rst6;
	/// <summary>
	/// idx6 is the index of the child of node 6 being tried. Children are tried in the order Tick2,
	/// Tick4, Tick5, Tick3.
	/// </summary>
	int idx6 = 0;
	/// <summary>
	/// Tick6 tries four children one per call, in the order Tick2, Tick4, Tick5, Tick3. The first
	/// Success ends it with Success. Example: if all four fail on consecutive calls, the node
	/// returns Running three times; on the fourth failure idx6 reaches 4, and it resets and returns
	/// Failure.
	/// </summary>
	private BehaveResult Tick6(Tree sender) {
		rst6 = true;
		SetActiveComponent(6);
		if(Debugger.Debugging.ShouldBreak(this, 6)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}
		switch(idx6) {
			case 0:
				switch(Tick2(sender)) {
					case BehaveResult.Failure:
						idx6++;
						if(idx6 >= 4) {
							Reset6(sender);
							return BehaveResult.Failure;
						}
						break;
					case BehaveResult.Success: Reset6(sender); return BehaveResult.Success;
					default: return BehaveResult.Running;
				}
				break;

			case 1:
				switch(Tick4(sender)) {
					case BehaveResult.Failure:
						idx6++;
						if(idx6 >= 4) {
							Reset6(sender);
							return BehaveResult.Failure;
						}
						break;
					case BehaveResult.Success: Reset6(sender); return BehaveResult.Success;
					default: return BehaveResult.Running;
				}
				break;

			case 2:
				switch(Tick5(sender)) {
					case BehaveResult.Failure:
						idx6++;
						if(idx6 >= 4) {
							Reset6(sender);
							return BehaveResult.Failure;
						}
						break;
					case BehaveResult.Success: Reset6(sender); return BehaveResult.Success;
					default: return BehaveResult.Running;
				}
				break;

			case 3:
				switch(Tick3(sender)) {
					case BehaveResult.Failure:
						idx6++;
						if(idx6 >= 4) {
							Reset6(sender);
							return BehaveResult.Failure;
						}
						break;
					case BehaveResult.Success: Reset6(sender); return BehaveResult.Success;
					default: return BehaveResult.Running;
				}
				break;

			// An out-of-range idx6 resets the node and fails.
			default:
				Reset6(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}

	/// <summary>
	/// Reset6 resets the children in the same order they are tried and returns idx6 to 0.
	/// </summary>
	private void Reset6(Tree sender) {
		if(rst6 == false) {
			return;
		}
		idx6 = 0;
		Reset2(sender);
		Reset4(sender);
		Reset5(sender);
		Reset3(sender);
		rst6 = false;
	}
	/// <summary>
	/// Each comp7_N flag records that child N of node 7 has finished (Success or Failure), so that
	/// child is not ticked again until Reset7 clears the flag.
	/// </summary>
	bool rst7, comp7_0, comp7_1, comp7_2, comp7_3;
	/// <summary>
	/// Tick7 ticks Tick12, Tick1, Tick10 and Tick6 in that order on each call, skipping children
	/// already marked finished. A child's Failure counts as finished just like Success. The node
	/// succeeds once all four have finished and returns Running until then.
	/// </summary>
	private BehaveResult Tick7(Tree sender) {
		rst7 = true;
		SetActiveComponent(7);
		if(Debugger.Debugging.ShouldBreak(this, 7)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}
		if(comp7_0 == false) {
			// The test is only on Running, so a child ending in Failure is marked finished exactly
			// as one ending in Success.
			comp7_0 = !(Tick12(sender) == BehaveResult.Running);
		}

		if(comp7_1 == false) {
			comp7_1 = !(Tick1(sender) == BehaveResult.Running);
		}

		if(comp7_2 == false) {
			comp7_2 = !(Tick10(sender) == BehaveResult.Running);
		}

		if(comp7_3 == false) {
			comp7_3 = !(Tick6(sender) == BehaveResult.Running);
		}

		// Example: on call one, Tick12 succeeds, Tick6 fails, and Tick1 and Tick10 run, so the
		// node returns Running. On call two only Tick1 and Tick10 are ticked; if both finish, the
		// node resets itself and succeeds.
		if(comp7_0 && comp7_1 && comp7_2 && comp7_3) {
			Reset7(sender);
			return BehaveResult.Success;
		}

		// This node has no Failure return of its own; while any child is unfinished it reports
		// Running.
		return BehaveResult.Running;
	}

	/// <summary>
	/// Reset7 clears all four finished flags and resets the children in tick order. Children that
	/// already reset themselves on completion skip their own reset.
	/// </summary>
	private void Reset7(Tree sender) {
		if(rst7 == false) {
			return;
		}
		comp7_0 = comp7_1 = comp7_2 = comp7_3 = false;
		Reset12(sender);

		Reset1(sender);

		Reset10(sender);

		Reset6(sender);

		rst7 = false;
	}
	bool rst8;
	/// <summary>
	/// Tick8 is a leaf that ticks ref8. It is the first choice of the root node 9.
	/// </summary>
	private BehaveResult Tick8(Tree sender) {
		rst8 = true;
		SetActiveComponent(8);
		if(Debugger.Debugging.ShouldBreak(this, 8)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}

		switch(ref8.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			case BehaveResult.Success: Reset8(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset8(sender); return BehaveResult.Failure;
			default: return BehaveResult.Running;
		}

	}

	/// <summary>
	/// Reset8 only resets ref8 if node 8 ran since its last reset.
	/// </summary>
	private void Reset8(Tree sender) {
		if(rst8 == false) {
			return;
		}

		ref8.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst8 = false;
	}
	bool rst9;
	/// <summary>
	/// idx9 is the root's choice index: 0 tries Tick8 and 1 tries Tick7.
	/// </summary>
	int idx9 = 0;
	/// <summary>
	/// Tick9 is the root node called from Tick. It tries Tick8 first and moves to Tick7 only after
	/// Tick8 fails, returning Running in between. Example: on call one ref8 fails, idx9 becomes 1
	/// and the root returns Running; from call two onward Tick7 is ticked until it finishes.
	/// </summary>
	private BehaveResult Tick9(Tree sender) {
		rst9 = true;
		SetActiveComponent(9);
		if(Debugger.Debugging.ShouldBreak(this, 9)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}
		switch(idx9) {
			case 0:
				switch(Tick8(sender)) {
					case BehaveResult.Failure:
						idx9++;
						if(idx9 >= 2) {
							Reset9(sender);
							return BehaveResult.Failure;
						}
						break;
					case BehaveResult.Success: Reset9(sender); return BehaveResult.Success;
					default: return BehaveResult.Running;
				}
				break;

			case 1:
				switch(Tick7(sender)) {
					case BehaveResult.Failure:
						idx9++;
						if(idx9 >= 2) {
							Reset9(sender);
							return BehaveResult.Failure;
						}
						break;
					case BehaveResult.Success: Reset9(sender); return BehaveResult.Success;
					default: return BehaveResult.Running;
				}
				break;

			// An out-of-range idx9 resets the root and fails.
			default:
				Reset9(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}

	/// <summary>
	/// Reset9 is reached from Reset and from the root's own completion. It rewinds idx9 and resets
	/// both branches, which cascades to the whole tree.
	/// </summary>
	private void Reset9(Tree sender) {
		if(rst9 == false) {
			return;
		}
		idx9 = 0;
		Reset8(sender);
		Reset7(sender);
		rst9 = false;
	}
	bool rst10;
	/// <summary>
	/// Tick10 is the action leaf for id 24 (CalcAttackStateAction), ticked as the third branch of
	/// node 7.
	/// </summary>
	private BehaveResult Tick10(Tree sender) {
		rst10 = true;
		SetActiveComponent(10);
		if(Debugger.Debugging.ShouldBreak(this, 10)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}

		// The call goes through sender.TickAgent, so the sender tree's forwards and agent handle
		// the action. init10 tells it whether to run the init step first.
		var result = sender.TickAgent(24, init10, sender, string.Empty, 0.0f);
		// The sender's last-ticked markers are updated after the call, so they name action 24 even
		// while it is Running.
		sender.LastTickedAction = sender.LastTicked = 24;
		switch(result) {
			case BehaveResult.Success: Reset10(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset10(sender); return BehaveResult.Failure;
			// Only the Running result clears init10. Success and Failure go through Reset10, which
			// sets it back to true for the next run.
			default: init10 = false; return BehaveResult.Running;
		}
	}

	/// <summary>
	/// Reset10 re-arms the init step and asks the sender to reset action 24, unless the node has
	/// not run since its last reset.
	/// </summary>
	private void Reset10(Tree sender) {
		if(rst10 == false) {
			return;
		}
		init10 = true;
		sender.ResetAgent(24, sender, string.Empty, 0.0f);
		rst10 = false;
	}
	bool rst11;
	/// <summary>
	/// Tick11 is a leaf that ticks ref11. It is the second choice of node 1, tried after Tick0
	/// fails.
	/// </summary>
	private BehaveResult Tick11(Tree sender) {
		rst11 = true;
		SetActiveComponent(11);
		if(Debugger.Debugging.ShouldBreak(this, 11)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}

		switch(ref11.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			case BehaveResult.Success: Reset11(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset11(sender); return BehaveResult.Failure;
			default: return BehaveResult.Running;
		}

	}

	/// <summary>
	/// Reset11 only resets ref11 if node 11 ran since its last reset.
	/// </summary>
	private void Reset11(Tree sender) {
		if(rst11 == false) {
			return;
		}

		ref11.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst11 = false;
	}
	bool rst12;
	/// <summary>
	/// Tick12 is the action leaf for id 25 (CalcDestinationUtilityAction). It is the first branch
	/// ticked by node 7 on each call and follows the same init-flag rules as Tick10.
	/// </summary>
	private BehaveResult Tick12(Tree sender) {
		rst12 = true;
		SetActiveComponent(12);
		if(Debugger.Debugging.ShouldBreak(this, 12)) {
			var state = sender.Plugged;
			sender.Plugged = false;
			if(state) {
				return BehaveResult.Running;
			}
		}

		// As in Tick10, dispatch goes through the sender with init12 selecting whether the init
		// step runs.
		var result = sender.TickAgent(25, init12, sender, string.Empty, 0.0f);
		sender.LastTickedAction = sender.LastTicked = 25;
		switch(result) {
			case BehaveResult.Success: Reset12(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset12(sender); return BehaveResult.Failure;
			// Running clears init12 so later calls only run the tick step. Completion resets the
			// node, which sets init12 true again.
			default: init12 = false; return BehaveResult.Running;
		}
	}

	/// <summary>
	/// Reset12 re-arms the init step and resets action 25 through the sender, but only if node 12
	/// was ticked since its last reset.
	/// </summary>
	private void Reset12(Tree sender) {
		if(rst12 == false) {
			return;
		}
		init12 = true;
		sender.ResetAgent(25, sender, string.Empty, 0.0f);
		rst12 = false;
	}

}
