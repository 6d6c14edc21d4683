/*
 * Drives one character by routing stick, button, view, damage and item-manager events into the
 * movement, item, equipment, wallet and state objects it is given, and republishes the results
 * through its own UniRx subjects. The constructor binds the lower and upper input receivers, the
 * item-manager hand events and a fixed-update tick, and builds the CharacterState. Each time the
 * view reports a new reference, HandleRefUpdated replaces the view-scoped subscriptions and binds
 * the arm and action inputs. VelocityPrediction and LookDirection need Spawn to have run first,
 * and the fixed-update tick only reaches the item manager while the character is alive and a view
 * reference exists.
 */
using System;
using UniRx;
using UnityEngine;


public class CharacterControllerStandard : ICharacterController, ICharacterStateEvents, ICharacterEvents, ICameraTrackedObj {
	private const string COIN_COLLECT = "Pickups/Coins/Coin_Collect";
	
	private readonly ICharacterState _state;
	private readonly ICharacterMovement _movement;
	private readonly ICharacterViewController _view;
	private readonly IWalletController _wallet;
	
	private ICharacterViewRef _ref;
	private CharacterVelocityPrection _velPredict;
	private CharacterLookDirection _lookDir;
	
	private readonly IEquipmentManager _equipment;
	private readonly ICharacterItemManager _itemManager;
	/// <summary>
	/// Subscriptions that last as long as the controller; Remove disposes them.
	/// </summary>
	private readonly System.Collections.Generic.List<IDisposable> _subsMain = new System.Collections.Generic.List<IDisposable>();
	/// <summary>
	/// Subscriptions tied to the current view reference; Unregister disposes them on a reference
	/// change, on death and on removal.
	/// </summary>
	private readonly System.Collections.Generic.List<IDisposable> _subsView = new System.Collections.Generic.List<IDisposable>();
	private readonly ITemperatureStateManager _temperature;
	private IEquipmentController _tempEquipmentRef;
	
	/// <summary>
	/// When true, stick and button handlers drop their input unless called with force, which
	/// SetIgnoreInput and FaceTowardRoutine use.
	/// </summary>
	private bool _ignoreInput;
	private Task _faceTowardTask;
	
	/// <summary>
	/// Counts calls to ReceiveAward and picks the award offset; nothing here resets it.
	/// </summary>
	private int _awardCount;
	
	private readonly ISubject<Unit> _whenReady = new Subject<Unit>();
	private readonly ISubject<ICharacterController> _whenSpawn = new Subject<ICharacterController>();
	private readonly ISubject<ICharacterDamageAssociation> _whenDamageTaken = new Subject<ICharacterDamageAssociation>();
	private readonly ISubject<ICharacterMoneyAssociation> _whenWalletUpdated = new Subject<ICharacterMoneyAssociation>();
	private readonly ISubject<ICharacterDamageAssociation> _whenDeath = new Subject<ICharacterDamageAssociation>();
	private readonly ISubject<ICharacterController> _whenRemove = new Subject<ICharacterController>();
	private readonly ISubject<IUsableItemController> _whenItemSet = new Subject<IUsableItemController>();
	private readonly ISubject<IUsableItemController> _whenItemReleased = new Subject<IUsableItemController>();
	private readonly ISubject<IUsableItemController> _whenItemTouched = new Subject<IUsableItemController>();
	private readonly ISubject<IUsableItemController> _whenItemExited = new Subject<IUsableItemController>();
	private readonly ISubject<Unit> _whenCoinCollected = new Subject<Unit>();
	private readonly ISubject<IVisualOptionModel> _whenVisualOptionSet = new Subject<IVisualOptionModel>();
	private readonly ISubject<Transform> _whenUpperRefPointSet = new Subject<Transform>();
	
	public CharacterControllerStandard(
		ICharacterModel model, 
		ICharacterViewController view,
		IControlsInputReceiver input,
		ICharacterMovement movment,
		ICharacterStatisticsController characterStatistics,
		ITemperatureStateManager temperature,
		IWalletController wallet,
		IEquipmentManager equipment,
		ICharacterItemManager itemManager){
		
		_view = view;
		// Neither this subscription nor the wallet one below is added to _subsMain, so Remove does
		// not dispose them.
		_view.WhenRefUpdated.Subscribe(HandleRefUpdated);
		
		_movement = movment;
		_wallet = wallet;
		// Pairs each wallet update value with this controller before publishing it.
		_wallet.WhenUpdated.Subscribe(x => _whenWalletUpdated.OnNext(new CharacterMoneyAssociation(this, x)));
		
		Input = input;
		Statistics = characterStatistics;
		_temperature = temperature;
		_equipment = equipment;
		_itemManager = itemManager;
		
		_subsMain.Add(_itemManager.WhenHandOpenLeft.Subscribe(x => _view.HandOpen(CharacterArm.Left, x)));
		_subsMain.Add(_itemManager.WhenHandOpenRight.Subscribe(x => _view.HandOpen(CharacterArm.Right, x)));
		
		_subsMain.Add(_itemManager.WhenHandTargetChangeLeft.Subscribe(x => SetHandTarget(CharacterArm.Left, x)));
		_subsMain.Add(_itemManager.WhenHandTargetChangeRight.Subscribe(x => SetHandTarget(CharacterArm.Right, x)));
		_subsMain.Add(_itemManager.WhenItemSet.Subscribe(x => _whenItemSet.OnNext(x)));

		// The lower stick feeds movement and the lower item axis, and its button dashes; the upper
		// stick and jump are bound on the next line, while the arm grab and action receivers wait
		// for a view reference in HandleRefUpdated.
		Input.Lower.SetReceiver(HandleStandardLeftAxisInput, HandleDashInput);
		Input.Upper.SetReceiver(HandleStandardRightAxisInput, HandleJumpInput);
		
		_subsMain.Add(Locator.UnityEvents.WhenFixedUpdate.Subscribe(HandleFixedUpdate));
		 // The state is built from the same collaborators and is what later handles damage,
		 // cleaving, weapon set and release, and spawning setup.
		 _state = new CharacterState(
			this, 
			model,
			_view, 
			_movement, 
			Statistics,
			temperature,
			wallet,
			equipment,
			itemManager);
		
		_subsMain.Add(characterStatistics.WhenDeath.Subscribe(HandleDeath));
		_subsMain.Add(_state.WhenDamageTaken.Subscribe(_whenDamageTaken.OnNext));
	}
	
	public int Id { 
		get {
			return _state.Model.Id;
		}
	}
	
	public GameObject MyGameObject {
		get {
			return _view.MyGameObject;
		}
	}
	
	public Transform MyTransform {
		get {
			return _view.MyTransform;
		}
	}
	
	public ColliderManager MyCollider {
		get {
			return _view.MyCollider;
		}
	}
	
	public Rigidbody MyRigidbody {
		get {
			return _view.MyRigidbody;
		}
	}
	
	public IControlsInputReceiver Input {
		get;
		private set;
	}
	
	public ICharacterStatisticsController Statistics {
		get;
		private set;
	}
	
	/// <summary>
	/// Stays null until SetVibration is called; HandleDamage checks for null before vibrating.
	/// </summary>
	public IVibrationController Vibration {
		get;
		private set;
	}
	
	public IVisualOptionModel VisualOption {
		get {
			return _state.Model.VisualOption;	
		}
	}
	
	/// <summary>
	/// Holds a meaningful key only while IsBlackboardSet is true; SetBlackboardTo writes both.
	/// </summary>
	public int BlackboardKey {
		get;
		set;
	}
	
	public bool IsBlackboardSet {
		get;
		set;
	}
	
	public IUsableItemController ItemLeft {
		get {
			return _state.ItemManager.ItemLeft;
		}
	}
	
	public IUsableItemController ItemRight {
		get {
			return _state.ItemManager.ItemRight;
		}
	}

	public ItemPickupState ItemPickupStateLeft
	{
		get
		{
			return _state.ItemManager.ItemPickupStateLeft;
		}
	}
	
	public ItemPickupState ItemPickupStateRight	{
		get
		{
			return _state.ItemManager.ItemPickupStateRight;
		}
	}
	
	public Transform HandTargetLeft {
		get;
		private set;
	}
	
	public Transform HandTargetRight {
		get;
		private set;
	}
	
	/// <summary>
	/// _velPredict and _lookDir are added as components in Spawn, so these getters throw if read
	/// before the first spawn.
	/// </summary>
	public Transform VelocityPrediction {
		get {
			return _velPredict.Transform;
		}
	}
	
	public Transform LookDirection {
		get {
			return _lookDir.Transform;
		}
	}
	
	public IObservable<Unit> WhenReady {
		get {
			return _whenReady;
		}
	}
	
	public IObservable<ICharacterController> WhenSpawn {
		get {
			return _whenSpawn;
		}
	}
	
	public IObservable<ICharacterDamageAssociation> WhenDamageTaken {
		get {
			return _whenDamageTaken; 
		}
	}
	
	public IObservable<ICharacterMoneyAssociation> WhenWalletUpdated {
		get {
			return _whenWalletUpdated; 
		}
	}
	
	public IObservable<ICharacterDamageAssociation> WhenDeath {
		get {
			return _whenDeath;
		}
	}
		
	public IObservable<ICharacterController> WhenRemove {
		get {
			return _whenRemove;
		}
	}
	
	public IObservable<IUsableItemController> WhenItemSet {
		get {
			return _whenItemSet;
		}
	}
	
	public IObservable<IUsableItemController> WhenItemReleased {
		get {
			return _whenItemReleased;
		}
	}
	
	public IObservable<IUsableItemController> WhenItemTouched {
		get {
			return _whenItemTouched;
		}
	}
	
	public IObservable<IUsableItemController> WhenItemExited {
		get {
			return _whenItemExited;
		}
	}
	
	public IObservable<Unit> WhenCoinCollected {
		get {
			return _whenCoinCollected;
		}
	}
	
	public IObservable<IVisualOptionModel> WhenVisualOptionSet {
		get {
			return _whenVisualOptionSet;
		}
	}
	
	public IObservable<Transform> WhenUpperRefPointSet {
		get {
			return _whenUpperRefPointSet;
		}
	}
	
	public void SetVibration(IVibrationController value) {
		Vibration = value;
		// The wallet gets the same controller so it can vibrate on its own updates.
		_wallet.SetVibration(Vibration);
	}
	
	public void MoveTo(Transform value) {
		// Held items are parented to the character only for the duration of the view move, then
		// detached again with null.
		_itemManager.SetParent(_view.MyTransform);
		_view.MoveTo(value);
		_itemManager.SetParent(null);	
	}

	public void GiveEquipment(IEquipmentController value) {
		_equipment.HandleEquipmentReceived(value);
	}
	
	public void GiveItem(IUsableItemController item) {
		// The item is first placed two units above the character's origin, then handed to both
		// arms.
		item.MyTransform.position = _view.MyGameObject.transform.position + (Vector3.up * 2);
		// When no item manager exists on the state, only an error is logged and the item stays at
		// the raised position.
		if(_state.ItemManager != null)	{
			_itemManager.GiveItem(item, CharacterArm.Both);
			if(IsBlackboardSet){
				// Player-registered characters also update their blackboard entry with the item's
				// type and key.
				Blackboard.GetCharacter(BlackboardKey).SetHeldWeapon(item.MyItemType, item.BlackboardKey, 0);
			}
		} else {
			Debug.LogError("Give weapon but itemManager does not exist.");
		}
	}
	
	public void GiveTribeMask(ITribeMaskController value){
		_equipment.HandleEquipmentReceived(value.Equipment);
		// The mask takes the colour option named by the character's current visual option.
		value.SetColorOption(_state.Model.VisualOption.Name);
	}

	public void RemoveTribeMask(){
		_equipment.Destroy(CharacterBodyLocation.Head);
	}

	/// <summary>
	/// Both hands are checked separately, so an item held in both is detached from both; the drop
	/// event is sent even when the item is in neither hand.
	/// </summary>
	public void Drop(IUsableItemController item) {
		if(item == _itemManager.ItemLeft) {
			_itemManager.DetachItem(CharacterArm.Left);
		} 
		if (item == _itemManager.ItemRight) {
			_itemManager.DetachItem(CharacterArm.Right);
		}
		MultiplatformStatManager.SendDropItemEvent(item.MyItemType);
	}
	
	public void SetIgnoreInput(bool value) {
		_ignoreInput = value;
		if(value) {
			// Turning ignore on pushes a forced zero stick, so movement and the lower item axis
			// stop instead of keeping the last input.
			HandleLeftAxisInput(Vector2.zero, true);
		}
	}

	public void FaceToward(Transform target) {
		// Replaces any earlier task reference without stopping it; the routine steers for two
		// seconds.
		_faceTowardTask = new Task(FaceTowardRoutine(target, 2.0f), true);
	}
	
	/// <summary>
	/// WhenRemove fires after subscriptions are disposed but before state, items and view are
	/// destroyed, so subscribers can still reach them.
	/// </summary>
	public void Remove() {
		if(IsBlackboardSet) { SetBlackboardTo(false); }
		if(_faceTowardTask != null) { _faceTowardTask.Stop(); }
		_subsMain.ForEach(x => x.Dispose());
		_whenRemove.OnNext(this);
		_state.DestroyImmediately();
		_itemManager.DestroyImmediately();
		Unregister();
		_view.DestroyImmediately();
	}
	
	public void HandleKillStreakUpdate(int value) {
		_state.KillStreak.HandleKillStreakUpdate(value);
	}
	
	public void Spawn(Vector3 spawnPosition) {
		// Calls while the character is alive do nothing. Each respawn adds a fresh pair of
		// prediction and look-direction components to the view object, and only player characters
		// are put on the blackboard.
		if(_state.Model.CharacterStatistics.Alive == false) {
			_state.Model.Reset();
			_view.Spawn(spawnPosition);
			_velPredict = _view.MyGameObject.AddComponent<CharacterVelocityPrection>();
			_lookDir = _view.MyGameObject.AddComponent<CharacterLookDirection>();
			_temperature.Setup(_view.MyGameObject);
			_state.Model.CharacterStatistics.Alive = true;
			_state.SetupItemManager();
			SetVisualOption(_state.Model.VisualOption);
			_state.SetAllowControl(true);
			if(_state.Model.IsPlayerCharacter)	{
				SetBlackboardTo(true);
				MultiplatformStatManager.SendSpawnEvent();
			}
			_whenSpawn.OnNext(this);
		}
	}
	
	public void InstantKill() {
		Statistics.Die(null);
	}
	
	public void SetVisualOption(IVisualOptionModel value) {
		_state.SetVisualOption(value);
		// The item manager gets the option's colour so held items match the character.
		_itemManager.SetCharacterColor(value.Color);
	}
	
	/// <summary>
	/// Setting transform.parent keeps the world position. The first award goes to AwardOffsetOne
	/// and the second to AwardOffsetTwo. A third or later award is reparented and rotated but keeps
	/// its converted position, and an error is logged.
	/// </summary>
	public void ReceiveAward(GameObject value) {
		value.transform.parent = MyTransform;
		value.transform.localRotation = Quaternion.identity;
		if(_awardCount == 0) {
			value.transform.localPosition = _state.Model.AwardOffsetOne;
		} else if (_awardCount == 1) {
			value.transform.localPosition = _state.Model.AwardOffsetTwo;
		} else {
			Debug.LogError("Handle _awardCount = " + _awardCount);
		}
		_awardCount++;
	}
	
	public void ReceiveResultsFeathers(Transform value) {
		// SetParent keeps the world position by default, so the local position is set right after.
		value.SetParent(MyTransform);
		value.localPosition = _state.Model.ResultsFeathersOffset;
		value.localRotation = Quaternion.identity;
	}
	
	private void SetHandTarget(CharacterArm side, Transform target) {
		// Any side other than Left, Both included, is stored as the right target.
		if(side == CharacterArm.Left) {
			HandTargetLeft = target;
		} else {
			HandTargetRight = target;
		}
		_view.SetHandTarget(side, target);
	}
	
	private void HandleDeath(IDamageInfo info) {
		// Dead characters leave the blackboard, publish WhenDeath, then drop their view
		// subscriptions, so the body no longer reacts to pickups, coins or damage.
		SetBlackboardTo(false);
		MultiplatformStatManager.SendCharacterDeath(MyTransform.position);
		_whenDeath.OnNext(new CharacterDamageAssociation(this, info));
		Unregister();
	}

	private void SetBlackboardTo(bool value) {
		if(value){
			// The key returned by the blackboard is what Remove and HandleDeath later pass back to
			// remove the character.
			BlackboardKey = Blackboard.AddCharacter(MyGameObject, MyRigidbody, true, _state.Model.IsPlayerCharacter);
			IsBlackboardSet = true;
		} else {
			Blackboard.RemoveCharacter(BlackboardKey);
			IsBlackboardSet = false;
		}
	}
	
	private void Unregister() {
		for (int i = 0; i < _subsView.Count; i++){
			_subsView[i].Dispose();	
		}
	}
	
	private void HandleFixedUpdate(Unit value) {
		// Items are ticked only once a view reference has arrived and the character is alive.
		if(_state.Model.CharacterStatistics.Alive && _ref != null)	{
			_itemManager.MyFixedUpdate();
		}
	}
	
	private void HandleRefUpdated(CharacterViewRef value)	{
		// The previous reference's subscriptions are disposed before the new ones are added, so
		// events from the old view are not handled.
		if(_ref != null) { Unregister(); }
		_ref = value;
		_ref.SetModel(_state.Model);
		
		_subsView.Add(_ref.IO.WhenItemPickupTouched.Subscribe(HandleWeaponPickupTouched));
		_subsView.Add(_ref.IO.WhenItemPickupExited.Subscribe(HandleWeaponPickupExited));
		_subsView.Add(_ref.IO.WhenCoinTouched.Subscribe(HandleCoinTouch));
		_subsView.Add(_ref.IO.WhenEquipmentTouched.Subscribe(HandleEquipmentTouch));
		_subsView.Add(_ref.IO.WhenInstantKill.Subscribe(x => InstantKill() ));
		
		_subsView.Add(_ref.IO.WhenDamageReceived.Subscribe(HandleDamage));
		
		_subsView.Add(_ref.DamageReceiver.WhenDamageReceived.Subscribe(HandleDamage));
		_subsView.Add(_ref.DamageReceiver.WhenCleavingReceived.Subscribe(_state.HandleCleaving));
		
		// Weapon set and release reach the state per view reference; released items are also
		// republished below, while WhenItemSet was republished once in the constructor.
		_subsView.Add(_itemManager.WhenItemSet.Subscribe(_state.HandleWeaponSet));
		_subsView.Add(_itemManager.WhenItemReleased.Subscribe(_state.HandleWeaponReleased));
		
		_subsView.Add(_itemManager.WhenItemReleased.Subscribe(x => _whenItemReleased.OnNext(x)));
		
		_equipment.SetView(_ref.EquipmentConnection);
		
		// Both arms route grab input through InputRightGrab, each with its own side.
		Input.Right.SetReceiver(irg => InputRightGrab(CharacterArm.Right, irg), ira => InputAction(CharacterArm.Right, ira));
		Input.Left.SetReceiver(irg => InputRightGrab(CharacterArm.Left, irg), ila => InputAction(CharacterArm.Left, ila));
		
		Input.ActionThree.SetReceiver(_itemManager.ActionThreeInput);
		
		// Every new reference publishes its head tip as the upper reference point.
		_whenUpperRefPointSet.OnNext(_ref.HeadTipTransform);
	}
	
	private void InputRightGrab(CharacterArm side, float value) {
		if(!_ignoreInput){
			_itemManager.GrabInput(side, value);
		}
	}
	
	private void InputAction(CharacterArm side, float value) {
		if(!_ignoreInput){
			_itemManager.ActionInput(side, value);
		}
	}
	
	private void HandleDamage(IDamageInfo info)	{
		// Location-based scaling applies only when the hit carries a collision and the global
		// setting is on; other hits go straight to vibration and state.
		if(info.Collision != null && Locator.GlobalSettings.BodyLocationDamage) {
			var bodyLocation = _view.WhichLocation(info.Collision.collider);
			// Upper-arm hits are remapped to shoulders so that shoulder equipment protects them.
			// After the remap they match none of the multiplier branches below, so only lower-arm
			// hits get the arm multiplier.
			if(bodyLocation == CharacterBodyLocation.ArmLeftUpper) {
				bodyLocation = CharacterBodyLocation.ShoulderLeft;
			} else if (bodyLocation == CharacterBodyLocation.ArmRightUpper) {
				bodyLocation = CharacterBodyLocation.ShoulderRight;
			} 
			
			_tempEquipmentRef = _equipment.GetEquipmentAt(bodyLocation);

			if(_tempEquipmentRef != null) {
				_tempEquipmentRef.ReceiveDamage(info);

				// Protection is a fraction removed from damage and slide. For example, damage 10
				// with protection 0.3 becomes 7, and a torso multiplier of 1.5 would then make it
				// 10.5.
				info.Damage = info.Damage * (1 - _tempEquipmentRef.ProtectionPercentageDamage);
				info.Slide = info.Slide * (1 - _tempEquipmentRef.ProtectionPercentageSlicing);
			} 
				
			if(bodyLocation == CharacterBodyLocation.Torso) {
				info.Damage = info.Damage * Locator.Settings.HumanBodyLocationDamageMultiTorso;
				info.Slide = info.Slide * Locator.Settings.HumanBodyLocationDamageMultiTorso;
			} else if(bodyLocation == CharacterBodyLocation.Head) {
				info.Damage = info.Damage * Locator.Settings.HumanBodyLocationDamageMultiHead;
				info.Slide = info.Slide * Locator.Settings.HumanBodyLocationDamageMultiHead;
			} else if(bodyLocation == CharacterBodyLocation.ArmRightUpper || 
				bodyLocation == CharacterBodyLocation.ArmRightLower || 
				bodyLocation == CharacterBodyLocation.ArmLeftUpper || 
				bodyLocation == CharacterBodyLocation.ArmLeftLower) {
				info.Damage = info.Damage * Locator.Settings.HumanBodyLocationDamageMultiArm;
				info.Slide = info.Slide * Locator.Settings.HumanBodyLocationDamageMultiArm;
			} else if(bodyLocation == CharacterBodyLocation.LegRightLower || 
				bodyLocation == CharacterBodyLocation.LegLeftLower) {
				info.Damage = info.Damage * Locator.Settings.HumanBodyLocationDamageMultiLeg;
				info.Slide = info.Slide * Locator.Settings.HumanBodyLocationDamageMultiLeg;
			} else if(bodyLocation == CharacterBodyLocation.LegRightUpper || 
				bodyLocation == CharacterBodyLocation.LegLeftUpper) {
				// Upper-leg hits stop here: any equipment there has already taken damage, but no
				// vibration or state damage follows.
				return;
			}
		}
		
		if(Vibration != null) {
			Vibration.HumanoidDamage(info);
		}
		
		_state.HandleDamage(info);
	}
	
	private void HandleStandardLeftAxisInput(Vector2 value) {
		HandleLeftAxisInput(value, false);
	}

	private void HandleLeftAxisInput(Vector2 value, bool force = false) {
		// force lets SetIgnoreInput push its zero stick even while input is ignored.
		if(!_ignoreInput || force) {
			_movement.LeftAxisInput(value);
			_itemManager.LowerAxisInput(value);
		}
	}

	private void HandleStandardRightAxisInput(Vector2 value) {
		HandleRightAxisInput(value, false);
	}

	private void HandleRightAxisInput(Vector2 value, bool force = false) {
		if(!_ignoreInput || force) {
			// Movement always gets the upper stick, but the item manager only gets it once a view
			// reference exists.
			if(_ref != null) {
				_itemManager.AxisInput(value);
			}
			_movement.RightAxisInput(value);
		}
	}

	private void HandleJumpInput(float value) {
		if(!_ignoreInput) {
			_movement.JumpInput(value);
		}
	}
	
	private void HandleDashInput(float value) {
		if(!_ignoreInput) {
			_movement.DashInput(value);
		}
	}
	
	private void HandleWeaponPickupTouched(IUsableItemController touchedWeapon)	{
		_itemManager.ItemPickupTouched(touchedWeapon);
		_whenItemTouched.OnNext(touchedWeapon);
	}
	
	private void HandleWeaponPickupExited(IUsableItemController touchedWeapon)	{
		_itemManager.ItemPickupExited(touchedWeapon);
		_whenItemExited.OnNext(touchedWeapon);
	}
	
	private void HandleCoinTouch(ICoinController coin)
	{
		// WhenCoinCollected fires before the wallet handles the coin.
		_whenCoinCollected.OnNext(Unit.Default);
		_wallet.HandleCoinGet(coin);
		Locator.Audio.PlaySoundPositional(COIN_COLLECT, _view.MyGameObject);
	}
	
	private void HandleEquipmentTouch(IEquipmentController touchedEquipment) {
		// Broken equipment that is touched is not picked up.
		if(!touchedEquipment.Broken){
			_equipment.HandleEquipmentReceived(touchedEquipment);
		}
	}
	
	/// <summary>
	/// Each frame it takes the flattened heading to the target and scales it to unit length. For
	/// example, a target 3 units along x and 4 along z gives distance 5 and stick (0.6, 0.8). That
	/// stick is fed as forced upper-axis input until time seconds of Time.deltaTime have passed.
	/// </summary>
	private System.Collections.IEnumerator FaceTowardRoutine(Transform target, float time) {
		float elapsedTime = 0;
		while(elapsedTime < time) {
			var heading = target.position - MyTransform.position;
			heading.y = 0;
			float distance = heading.magnitude;
			Vector3 direction = heading / distance;
			HandleRightAxisInput(new Vector2(direction.x, direction.z), true);
			elapsedTime += Time.deltaTime;
			yield return null;
		}
	}
}
