/*
 * Turns a marker collider into a hidden, named trigger and tracks which character-layer objects
 * stand in it. Each enter or exit updates a per-object collider count and a list of present
 * objects. Calculate then compares that list with the manager's player count to raise the all,
 * some or none events.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using UniRx;
using System.Collections.Generic;

internal class PressurePlate
{
	private readonly List<GameObject> _charactersIn = new List<GameObject>();
	/// <summary>
	/// Counts the colliders inside per GameObject, so an object with several colliders leaves the
	/// list only when its last collider exits.
	/// </summary>
	private readonly Dictionary<GameObject, int> _colliderCounts = new Dictionary<GameObject, int>();

	private readonly ISubject<Unit> _whenAllCharactersIn = new Subject<Unit>();
	private readonly ISubject<Unit> _whenSomeCharactersIn = new Subject<Unit>();
	private readonly ISubject<Unit> _whenNoCharactersIn = new Subject<Unit>();

	/// <summary>
	/// Compared with GameObject.layer by equality, so it holds one layer number.
	/// </summary>
	private readonly int _layermask;
	private bool _allCharacters;
	private readonly ICharacterManager _characterManager;

	public PressurePlate(ICharacterManager characterManager, Collider marker, string name)
	{
		_characterManager = characterManager;
		_layermask = GameConfig.CharacterLayer;

		// destroy the renderer so the marker is not visible
		Object.Destroy(marker.GetComponent<Renderer>());

		// add controller
		TriggerController controller = marker.gameObject.AddComponent<TriggerController>();

		// set trigger
		marker.isTrigger = true;
		marker.name = name;

		// listen for events
		controller.WhenEntered.Subscribe(HandleTriggerEnter);
		controller.WhenExited.Subscribe(HandleTriggerExit);
	}

	public IObservable<Unit> WhenAllCharactersIn
	{
		get { return _whenAllCharactersIn; }
	}

	public IObservable<Unit> WhenSomeCharactersIn
	{
		get { return _whenSomeCharactersIn; }
	}

	public IObservable<Unit> WhenNoCharactersIn
	{
		get { return _whenNoCharactersIn; }
	}

	private void HandleTriggerEnter(Collider value)
	{
		GameObject collider = value.gameObject;
		if (collider.layer == _layermask)
		{
			int count;
			// TryGetValue leaves count at 0 for an unseen object, so its first collider stores 1.
			_colliderCounts.TryGetValue(collider, out count);
			_colliderCounts[collider] = count + 1;

			if (!_charactersIn.Contains(collider))
			{
				_charactersIn.Add(collider);
			}

			Calculate();
		}
	}

	private void HandleTriggerExit(Collider value)
	{
		GameObject collider = value.gameObject;
		if (collider.layer == _layermask)
		{
			int count;
			_colliderCounts.TryGetValue(collider, out count);
			// Example: two colliders inside give a count of 2. The first exit stores 1, and the
			// second removes both the entry and the object. An exit with no recorded enter reads 0
			// and removes nothing.
			if (count > 1)
			{
				_colliderCounts[collider] = count - 1;
			}
			else
			{
				_colliderCounts.Remove(collider);
				if (_charactersIn.Contains(collider))
				{
					_charactersIn.Remove(collider);
				}
			}

			Calculate();
		}
	}

	private void Calculate()
	{
		// All fires on every event while the list is full. Some fires only on the first drop below
		// full. None fires on every event with nobody left. With a player count of 0, an empty
		// plate raises All.
		if (_charactersIn.Count == _characterManager.PlayerCharacterCount)
		{
			_allCharacters = true;

			_whenAllCharactersIn.OnNext(Unit.Default);
		}
		else if (_charactersIn.Count > 0)
		{
			if (_allCharacters)
			{
				_allCharacters = false;

				_whenSomeCharactersIn.OnNext(Unit.Default);
			}
		}
		else
		{
			_whenNoCharactersIn.OnNext(Unit.Default);
		}
	}
}
