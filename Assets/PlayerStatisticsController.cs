/*
 * Wraps a statistics model, changing its counters and lists and announcing changes on three
 * subjects that callers observe. KillsPerLife holds one list per life, and AddKill appends to the
 * last of them. Last() needs at least one list, which the model constructor and Reset provide.
 * AddDeath starts a new empty list, and Spawn spends a life only when the game state uses lives.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

class PlayerStatisticsController : IPlayerStatisticsController, IPlayerStatisticsEvents
{
	readonly IPlayerStatisticsModel _model;

	readonly ISubject<ICharacterController> _whenSpawn = new Subject<ICharacterController>();
	readonly ISubject<int> _whenLifeUpdate = new Subject<int>();
	readonly ISubject<int> _whenKillStreak = new Subject<int>();

	public PlayerStatisticsController(IPlayerStatisticsModel model)
	{
		_model = model;
	}

	public int Lives { get { return _model.Lives; } }
	public int KillTotal { get { return _model.KillTotal; } }
	public int CoinTotal { get { return _model.CoinTotal; } }
	public List<List<ICharacterDamageAssociation>> KillsPerLife { get { return _model.KillsPerLife; } }

	public IObservable<ICharacterController> WhenSpawn { get { return _whenSpawn; } }
	public IObservable<int> WhenLifeUpdate { get { return _whenLifeUpdate; } }
	public IObservable<int> WhenKillStreak { get { return _whenKillStreak; } }

    public void AddKill(ICharacterDamageAssociation info)
	{
		_model.KillTotal++;
        _model.KillsPerLife.Last().Add(info);
        // The streak is the size of the current life's list, so the third kill since the last
        // death emits 3.
        _whenKillStreak.OnNext(_model.KillsPerLife.Last().Count);
	}

    public void AddDeath(IDamageInfo info)
	{
		_model.Deaths.Add(info);
		// Lives is emitted unchanged here, because lives are spent in Spawn rather than on death.
		_whenLifeUpdate.OnNext(_model.Lives);
        _model.KillsPerLife.Add(new List<ICharacterDamageAssociation>());
        // The new list is empty, so this always emits a streak of 0.
        _whenKillStreak.OnNext(_model.KillsPerLife.Last().Count);
    }

	public void SetLives(int value)
	{
		// Zero or negative values are ignored and emit nothing.
		if (value > 0)
		{
			_model.Lives = value;
			_whenLifeUpdate.OnNext(_model.Lives);
		}
	}

	public void AddCoin()
	{
		_model.CoinTotal++;
	}

    public void Spawn(ICharacterController character)
	{
		if (Locator.GameState.UsingLives)
		{
			_model.Lives--;
			_whenLifeUpdate.OnNext(_model.Lives);
		}

		_whenSpawn.OnNext(character);
	}

	/// <summary>
	/// Reset emits nothing, so observers see the new values only through later calls.
	/// </summary>
	public void Reset()
	{
		_model.Lives = Locator.GameState.StartingLives;
		_model.KillTotal = 0;
		_model.CoinTotal = 0;
        _model.KillsPerLife.Clear();
        _model.KillsPerLife.Add(new List<ICharacterDamageAssociation>());
        _model.Deaths.Clear();
	}
}
