/*
 * Keeps a character's health and records on a statistics model, turns damage into health loss, and
 * raises kill and death events.
 */
using System;
using UnityEngine;
using UniRx;

public class CharacterStatisticsController : ICharacterStatisticsController, ICharacterStatisticsEvents
{
	private readonly ICharacterStatisticsModel _statistics;
	
	private readonly ISubject<ICharacterDamageAssociation> _whenKill = new Subject<ICharacterDamageAssociation>();
	private readonly ISubject<IDamageInfo> _whenDeath = new Subject<IDamageInfo>();
	
	public CharacterStatisticsController(ICharacterStatisticsModel model)
	{
		_statistics = model;
	}
	
	public IObservable<ICharacterDamageAssociation> WhenKill { get { return _whenKill; }}
	public IObservable<IDamageInfo> WhenDeath { get { return _whenDeath; }}
	
	public bool Ready
	{
		get { return _statistics.Ready; }
		set { _statistics.Ready = value; }
	}
	
	public bool Alive { get { return _statistics.Alive; }}
	public float Health { get { return _statistics.Health; }}
	/// <summary>
	/// The fraction of starting health left, e.g. 25 of 100 gives 0.25.
	/// </summary>
	public float HealthPerc { get { return _statistics.Health / _statistics.StartingHealth; }}
	
	/// <summary>
	/// Positive combined damage is reported to the stat manager, with ItemType.Osha when no weapon
	/// is involved. Every hit is recorded, even a zero one. Death triggers only once Health drops
	/// below zero: Health 5 hit by Damage 3 and Slide 3 ends at -1 and dies, while ending at
	/// exactly 0 does not.
	/// </summary>
	public void AddDamageTaken(IDamageInfo info)
	{
		if(info.Damage + info.Slide > 0)
		{
			if(info.OriginWeapon == null)
			{
				MultiplatformStatManager.SendDamageDealt(info.Damage + info.Slide, ItemType.Osha, info.Contact.point);
			}
			else
			{
				MultiplatformStatManager.SendDamageDealt(info.Damage + info.Slide, info.OriginWeapon.MyItemType, info.Contact.point);
			}
		}
		
		_statistics.DamageTaken.Add(info);
		_statistics.Health = _statistics.Health - (info.Damage + info.Slide);
		if(_statistics.Health < 0)
		{
			Die(info);
		}
	}
	
	public void AddKill(ICharacterDamageAssociation args)
	{
		_statistics.Kills.Add(args);
		_whenKill.OnNext(args);
	}
	
	public void AddDamageGiven(ICharacterDamageAssociation args)
	{
		_statistics.DamageGiven.Add(args);
	}
	
	/// <summary>
	/// Without info, it builds one from the current Health. Alive is cleared before WhenDeath
	/// fires, so subscribers see a dead character.
	/// </summary>
	public void Die(IDamageInfo info = null)
	{
		if(info == null)
		{
			info = new DamageInfo(Health);
		}
		_statistics.Alive = false;
		_whenDeath.OnNext(info);
	}
}
