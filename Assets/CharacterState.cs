/*
 * Coordinates one character's reaction to hits, fire, readiness and death, and passes each of them
 * on to the statistics, temperature, item, wallet, equipment and view objects it is given. Weapon
 * hits, slides and cleaves all go through the same gate (HandleDamageContinue) and the same
 * scaling step (HandleDamageShared) before their own effects. The constructor subscribes to the
 * statistics death stream and the temperature damage stream, and both subscriptions are released
 * on death. SetReady must run before any damage counts, because the gate rejects everything until
 * the statistics Ready flag is true.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;

public class CharacterState : ICharacterStateEvents, ICharacterState
{
	private const string PLAYER_HIT = "PlayerHit";
	/// <summary>
	/// Holds the statistics and temperature subscriptions. Disposing them in DestroyImmediately
	/// stops further death and fire-damage callbacks.
	/// </summary>
	private readonly List<System.IDisposable> _subs = new List<System.IDisposable>();
	private readonly ICharacterController _character;
	private readonly ICharacterViewController _view;
	private readonly ICharacterMovement _movement;
	private readonly ICharacterStatisticsController _statistics;
	private readonly ITemperatureStateManager _temperature;
	private readonly IWalletController _wallet;
	private readonly IEquipmentManager _equipment;
	
	private readonly ISubject<Unit> _whenReady = new Subject<Unit>();
	private readonly ISubject<ICharacterDamageAssociation> _whenDamageTaken = new Subject<ICharacterDamageAssociation>();
	private readonly ISubject<ICharacterDamageAssociation> _whenDeath = new Subject<ICharacterDamageAssociation>();
	private readonly ISubject<IUsableItemController> _whenItemSet = new Subject<IUsableItemController>();
	private readonly ISubject<IUsableItemController> _whenItemReleased = new Subject<IUsableItemController>();
	private readonly ISubject<IUsableItemController> _whenItemTouched = new Subject<IUsableItemController>();
	
	public ICharacterModel Model { get; private set; }
	public IKillStreakStateManager KillStreak { get; private set; }
	public ICharacterItemManager ItemManager { get; private set; }
	
	public CharacterState(ICharacterController character, ICharacterModel model, ICharacterViewController view, ICharacterMovement movement, ICharacterStatisticsController statistics, ITemperatureStateManager temperature, IWalletController wallet, IEquipmentManager equipment, ICharacterItemManager itemManager)
	{
		_character = character;
		Model = model;
		_view = view;
		_movement = movement;
		_wallet = wallet;
		_equipment = equipment;
		ItemManager = itemManager;
		
		_statistics = statistics;
		_subs.Add(_statistics.WhenDeath.Subscribe(HandleDeath));
		
		_temperature = temperature;
		_subs.Add(_temperature.WhenDamage.Subscribe(HandleDamage));
			
		// Built from the same item manager that is injected here, so kill-streak heat and fuel
		// follow the items this character holds.
		KillStreak = new KillStreakStateManager(itemManager);
	}

	public IObservable<Unit> WhenReady { get { return _whenReady; }}
	public IObservable<ICharacterDamageAssociation> WhenDamageTaken { get { return _whenDamageTaken; }}
	public IObservable<ICharacterDamageAssociation> WhenDeath { get { return _whenDeath; }}
	public IObservable<IUsableItemController> WhenItemSet { get { return _whenItemSet; }}
	public IObservable<IUsableItemController> WhenItemReleased { get { return _whenItemReleased; }}
	public IObservable<IUsableItemController> WhenItemTouched { get { return _whenItemTouched; }}
	
	public void SetupItemManager()
	{
		ItemManager.Setup(_character);
		ItemManager.SetView(_view);
	}
	
	public void SetVisualOption(IVisualOptionModel option)
	{
		Model.VisualOption = option;
		_view.SetVisual(option);
	}
	
	/// <summary>
	/// AllowControl is always stored, but movement and item activity change only while alive. After
	/// death this call only records the flag.
	/// </summary>
	public void SetAllowControl(bool value)
	{
		Model.AllowControl = value;
		if(_statistics.Alive)
		{
			Model.SetMoveAllowed(value);
			ItemManager.SetActive(value);
		}
	}
	
	public void Lose()
	{
		SetAllowControl(false);
		// A dead character skips detaching both arms.
		if(_statistics.Alive)
		{
			ItemManager.DetachItem(CharacterArm.Left);
			ItemManager.DetachItem(CharacterArm.Right);
		}
	}
	
	public void SetReady()
	{
		// Ready is set before WhenReady fires, so subscribers see a character that already accepts
		// damage.
		_statistics.Ready = true;
		_whenReady.OnNext(Unit.Default);
	}
	
	public void HandleWeaponSet(IUsableItemController item)
	{
		_whenItemSet.OnNext(item);
		_view.HandleItemSet(item);
	}
	
	public void HandleWeaponReleased(IUsableItemController item)
	{
		_whenItemReleased.OnNext(item);
		_view.HandleItemRelease(item);
	}
	
	/// <summary>
	/// Full hit path: gate, then scale and record, then the event and sound for real damage, then
	/// fire fuel, then knockback when a rigidbody caused the hit.
	/// </summary>
	public void HandleDamage(IDamageInfo info)
	{
		if(HandleDamageContinue(info.OriginWeapon))
		{
			HandleDamageShared(info);
			
			// Damage and Slide are already scaled at this point because HandleDamageShared changed
			// them in place. With a multiplier of 0, the event and sound are skipped.
			if(info.Damage > 0 || info.Slide > 0)
			{
				if(Locator.GameState.CharacterDamageEnabled)
				{
					_whenDamageTaken.OnNext(new CharacterDamageAssociation(_character, info));
					Locator.Audio.PlaySoundPositional(PLAYER_HIT, _view.MyGameObject);
				}
			}
			
			// A weapon passes on its fuel only while it is burning. A hit without a weapon ignites
			// only when the global setting allows it. Fuel is applied even when character damage
			// is disabled.
			if(info.OriginWeapon != null)
			{
				if(info.OriginWeapon.MaterialState.OnFire)
				{
					_temperature.SetFuel(info.Fuel);
				}
			}
			else
			{
				if(Locator.GlobalSettings.CharactersCanCatchFire)
				{
					_temperature.SetFuel(info.Fuel);
				}
			}
			
			// Knockback needs info.Collision with at least one contact. force is the cosine
			// between the relative-velocity direction and the contact normal, so it runs from -1
			// to 1. Example: Impact 2 with the two aligned gives a vecForce of length 2, which is
			// applied reversed at 20x (40) at the contact point, plus an explosion force of 40
			// with radius 100.
			if(info.OriginRigidbody != null)
			{
				if(Locator.GameState.CharacterDamageEnabled)
				{
					_view.HandleDamage(info);
				}
				
				Rigidbody targetRigid = _view.MyGameObject.GetComponent<Rigidbody>();
				Collision col = info.Collision;
				ContactPoint contact = col.contacts[0];
			
				float impact = info.Impact;
				float force = Vector3.Dot(Vector3.Normalize(col.relativeVelocity), contact.normal);
				Vector3 vecForce = impact * Vector3.Normalize(col.relativeVelocity) * force;
				
			    targetRigid.AddForceAtPosition(-vecForce  * 20, contact.point);
			    targetRigid.AddExplosionForce(impact*20, contact.point, 100, 1);
			}
		}
	}
	
	/// <summary>
	/// Slides and cleaves share the gate and the damage scaling but raise no WhenDamageTaken event
	/// and add no sound, fuel or knockback. The view reacts only when damage is enabled and a
	/// rigidbody is the origin.
	/// </summary>
	public void HandleSliding(ISlideController slide)
	{
		if(HandleDamageContinue(slide.LatestDamageInfo.OriginWeapon))
		{
			HandleDamageShared(slide.LatestDamageInfo);
			if(Locator.GameState.CharacterDamageEnabled && slide.LatestDamageInfo.OriginRigidbody != null)
			{
				_view.HandleSlide(slide);
			}
		}
	}
	
	public void HandleSlideEnd(ISlideController slide)
	{
		if(HandleDamageContinue(slide.LatestDamageInfo.OriginWeapon))
		{
			HandleDamageShared(slide.LatestDamageInfo);
			if(Locator.GameState.CharacterDamageEnabled && slide.LatestDamageInfo.OriginRigidbody != null)
			{
				_view.HandleSlideEnd(slide);
			}
		}
	}
	
	public void HandleCleaving(CleaveController cleave)
	{
		if(HandleDamageContinue(cleave.LatestDamageInfo.OriginWeapon))
		{
			HandleDamageShared(cleave.LatestDamageInfo);
			if(Locator.GameState.CharacterDamageEnabled && cleave.LatestDamageInfo.OriginRigidbody != null)
			{
				_view.HandleCleave(cleave);
			}
		}
	}

	/// <summary>
	/// Returns false until Ready, for the character's own item (a single owner and held by this
	/// character), and during the previous item's grace period. A hit with no origin item passes
	/// once Ready.
	/// </summary>
	private bool HandleDamageContinue(IUsableItemController origin)
	{
		if(!_statistics.Ready)
			return false;
		
		if(origin != null)
		{
			if(origin.Owners.Count == 1 && ItemManager.GameObjectIsHeld(origin.MyGameObject))
			{
				return false;
			}
			
			if(ItemManager.PrevItemGracePeriod(origin))
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Mutates the shared info: Damage and Slide are multiplied in place before recording. Example:
	/// Damage 10 with DamageReceivedMult 0.5 records 5, and later checks see 5. With character
	/// damage disabled, nothing is scaled or recorded.
	/// </summary>
	private void HandleDamageShared(IDamageInfo info)
	{
		if(Locator.GameState.CharacterDamageEnabled)
		{
			info.Damage = info.Damage * Model.DamageReceivedMult;
			info.Slide = info.Slide * Model.SliceDamageReceivedMult;
			_statistics.AddDamageTaken(info);
			_view.HandleHealthChange(_statistics.HealthPerc);
		}
	}

	/// <summary>
	/// Only disposes the subscriptions and leaves the view and items alone.
	/// </summary>
	public void DestroyImmediately()
	{
		_subs.ForEach(x=>x.Dispose());
	}
	
	/// <summary>
	/// Runs from the statistics death stream, which clears Alive before firing, so the
	/// SetAllowControl call below only stores the flag. Subscriptions are disposed first so no
	/// further death or fire damage reaches this instance. WhenDeath fires before equipment handles
	/// the death.
	/// </summary>
	private void HandleDeath(IDamageInfo info)
	{
		DestroyImmediately();
		
		// The wallet gets the death position only while the view object still exists.
		if(_view.MyGameObject != null)
		{
			_wallet.HandleDeath(info, _view.MyGameObject.transform.position);
		}
		
		_view.HandleDeath(info);
		if(ItemManager != null)
		{
			ItemManager.HandleDeath();
		}
		KillStreak.HandleDeath();
		SetAllowControl(false);
		_whenDeath.OnNext(new CharacterDamageAssociation(_character, info));
		
		_equipment.HandleDeath(info);
	}
}
