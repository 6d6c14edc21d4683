using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

/// <summary>
/// Runs a one-flag round: defenders' timer counts while the flag is undelivered, attackers' timer
/// counts once delivered; whichever timer completes first reports its team through WhenWin.
/// </summary>
internal class SingleFlagCtfManager : IStandardFlagManager
{
	private readonly IFlagController _flag;
	private readonly IFlagBaseController _flagSpawn;
	private readonly IFlagBaseController _flagDelivery;

	private readonly ITimerController _timerAttacking;
	private readonly ITimerController _timerDefending;

	private readonly ITorchColour[] _centralTorches;

	private readonly List<IPlayerController> _attackers = new List<IPlayerController>();
	private readonly List<IPlayerController> _defenders = new List<IPlayerController>();

	private readonly Color _defendersColor = Color.green;
	private readonly Color _attackersColor = new Color(215f/255f,0f,254f/255f);

	private readonly ISubject<List<IPlayerController>> _whenWin = new Subject<List<IPlayerController>>();

	private readonly bool _resetTimeWhenFlagReset;
	private readonly bool _instantTimeReset;

	private readonly bool _respawnFlagIfDefenderPicksUp;

	private readonly bool _defendersCannotPickUpUntilDelivered;
	private readonly bool _attackersCannotPickUpOnceDelivered;

	private bool _flagCurrentlyDelivered;

	public SingleFlagCtfManager(IFlagController flag, 
		IFlagBaseController flagSpawn, 
		IFlagBaseController flagDelivery, 
		ITimerController timerAttacking, 
		ITimerController timerDefending, 
		ITorchColour[] centralTorches,
		bool resetTimeWhenFlagReset,
		bool instantTimeReset,
		bool respawnFlagIfDefenderPicksUp,
		bool defendersCannotPickUpUntilDelivered,
		bool attackersCannotPickUpOnceDelivered)
	{
		_flagSpawn = flagSpawn;
		_flagDelivery = flagDelivery;
		_timerAttacking = timerAttacking;
		_timerDefending = timerDefending;
		_centralTorches = centralTorches;

		_flag = flag;
		// Subscriptions are never disposed, so this manager lives as long as the flag, delivery
		// base and timers emit.
		_flag.WhenFlagBurnt.Subscribe(HandleFlagBurnt);
		_flag.WhenPickedUp.Subscribe(HandleFlagPickedUp);

		flagDelivery.WhenFlagDelivered.Subscribe(HandleFlagDelivered);
		flagDelivery.WhenFlagRetrieved.Subscribe(HandleFlagDeliveryCancelled);

		_timerAttacking.WhenComplete.Subscribe(HandleAttackersWin);
		_timerDefending.WhenComplete.Subscribe(HandleDefendersWin);

		// The flag starts at the spawn base before any player joins.
		_flagSpawn.ReceiveFlag(_flag);

		_resetTimeWhenFlagReset = resetTimeWhenFlagReset;
		_instantTimeReset = instantTimeReset;

		_respawnFlagIfDefenderPicksUp = respawnFlagIfDefenderPicksUp;

		_defendersCannotPickUpUntilDelivered = defendersCannotPickUpUntilDelivered;
		_attackersCannotPickUpOnceDelivered = attackersCannotPickUpOnceDelivered;
	}

	public IObservable<List<IPlayerController>> WhenWin
	{
		get { return _whenWin; }
	}

	public void HandleNewAttacker(IPlayerController player)
	{
		_attackers.Add(player);

		if (_attackersCannotPickUpOnceDelivered)
		{
			// Late joiners get the pickup rule matching the current delivered state rather than
			// the round's starting state.
			_flag.BlacklistPickup(player, _flagCurrentlyDelivered);
		}
	}

	public void HandleNewDefender(IPlayerController player)
	{
		_defenders.Add(player);

		if (_defendersCannotPickUpUntilDelivered)
		{
			_flag.BlacklistPickup(player, !_flagCurrentlyDelivered);
		}
	}

	public void HandleLevelBegin()
	{
		// Defenders' clock starts immediately because the flag begins undelivered.
		_timerDefending.StartCountUp();

		// Set both last torches colors to defense
		_centralTorches.ForEach(x =>
		{
			x.SetColor(_defendersColor);
		});

		// Init players to not collect the flag
		if (_defendersCannotPickUpUntilDelivered)
		{
			SetDefendersAllowedFlagPickup(false);
		}
	}

	private void HandleFlagBurnt(IFlagController flag)
	{
		// Flag current delivered, needed for blacklist pickup
		_flagCurrentlyDelivered = false;
		
		// Respawn flag at flag spawn
		_flagSpawn.RespawnFlag(flag);

		// Stop attacker's Timer
		CancelAttackTimer();

		// Restart defenders timer
		_timerDefending.StartCountUp();
	}

	private void HandleFlagDelivered(IFlagController flag)
	{
		// Flag current delivered, flag needed for blacklist pickup
		_flagCurrentlyDelivered = true;

		// Start offense timer
		_timerAttacking.StartCountUp();

		// Stop defense timer
		_timerDefending.StopCountUp();

		// Set both last torches colors to attack
		_centralTorches.ForEach(x =>
		{
			x.SetColor(_attackersColor);
		});

		// Allow defenders to pick up
		if (_defendersCannotPickUpUntilDelivered)
		{
			SetDefendersAllowedFlagPickup(true);
		}
		
		// Stop attackers from picking up
		if (_attackersCannotPickUpOnceDelivered)
		{
			SetAttackersAllowedFlagPickup(false);
		}
	}

	private void HandleFlagDeliveryCancelled(IFlagController flag)
	{
		// Flag is not deliver
		_flagCurrentlyDelivered = false;

		// Stop Attack timer
		CancelAttackTimer();

		// Start defender Timer
		_timerDefending.StartCountUp();

		// Reset both torches states
		_centralTorches.ForEach(x =>
		{
			x.SetColor(_defendersColor);
		});

		// Reset defenders pick up blacklist
		if (_defendersCannotPickUpUntilDelivered)
		{
			SetDefendersAllowedFlagPickup(false);
		}

		// Reset attackers pick up blacklist
		if (_attackersCannotPickUpOnceDelivered)
		{
			SetAttackersAllowedFlagPickup(true);
		}
	}

	/// <summary>
	/// Behaviour depends on two flags: reset to zero now, count back down gradually, or freeze at
	/// the current value.
	/// </summary>
	private void CancelAttackTimer()
	{
		// Stop current attackers scoring process, set to zero
		if (_resetTimeWhenFlagReset)
		{
			// Reset instantly, or count down again
			if (_instantTimeReset)
			{
				_timerAttacking.StopCountUp();
				_timerAttacking.SetTime(0f);
			}
			else
			{
				_timerAttacking.StartCountDown();
			}
		}
		else
		{
			// Keep values and freeze
			_timerAttacking.StopCountUp();
		}
	}

	private void SetAttackersAllowedFlagPickup(bool value)
	{
		for (var i = 0; i < _attackers.Count; ++i)
		{
			// Blacklist is the inverse of "allowed".
			_flag.BlacklistPickup(_attackers[i], !value);
		}
	}

	private void SetDefendersAllowedFlagPickup(bool value)
	{
		for (var i = 0; i < _defenders.Count; ++i)
		{
			_flag.BlacklistPickup(_defenders[i], !value);
		}
	}

	private void HandleFlagPickedUp(ICharacterController owner)
	{
		if (_respawnFlagIfDefenderPicksUp)
		{
			// Check if it was a defender, if so, respawn the flag
			for (var i = 0; i < _defenders.Count; ++i)
			{
				// Found a defender
				if (_defenders[i].Character == owner)
				{
					// Forces the loop to end after the first match so Burn runs only once.
					i = 9001;
					_flag.Burn(); // <- SIDE EFFECT: TRIGGERS HandleFlagBurnt
				}
			}
		}
	}

	private void HandleDefendersWin(Unit value)
	{
		// Passes the live list, so subscribers see later additions to the team.
		_whenWin.OnNext(_defenders);
	}

	private void HandleAttackersWin(Unit value)
	{
		_whenWin.OnNext(_attackers);
	}
}
