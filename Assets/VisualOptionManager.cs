/*
 * Keeps a fixed pool of eight character visuals, each with an id, name and color, and tracks which
 * are taken through their InUse flags. Each claim and each release is published on its own
 * subject. Callers pick a random free option or ask for a specific one by id or name, then claim
 * it with UseOption; UnuseOption frees it again. Reset clears every flag without emitting
 * anything.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UniRx;

public interface IVisualOptionManager
{
    int Count { get; }
	IVisualOptionModel BlankOption { get; }

    void UseOption(CharacterVisualOptions name, int playerId);
    void UnuseOption(CharacterVisualOptions name);
    IVisualOptionModel GetRandomAvailableOption();
    IVisualOptionModel GetIfAvailable(int id);
	IVisualOptionModel GetIfAvailable(CharacterVisualOptions name);
	void Reset();

    IObservable<IVisualOptionModel> WhenOptionUsed { get; }
    IObservable<IVisualOptionModel> WhenOptionAvailable { get; }
}

public class VisualOptionManager : IVisualOptionManager
{
    /// <summary>
    /// Count is set to the pool size, 8, by SetupOptions. Ids run from 0 to 10 with gaps, so Count
    /// is not an upper bound for ids.
    /// </summary>
    public int Count { get; private set; }
    readonly System.Random _rand;

    readonly List<IVisualOptionModel> _options = new List<IVisualOptionModel>();
	/// <summary>
	/// The blank option is never added to _options, so lookups, random picks and Reset never reach
	/// it.
	/// </summary>
	readonly IVisualOptionModel _blankOption = new VisualOptionModel(11, CharacterVisualOptions.Null, UnityEngine.Color.white);

	readonly ISubject<IVisualOptionModel> _whenOptionUsed = new Subject<IVisualOptionModel>();
	readonly ISubject<IVisualOptionModel> _whenOptionAvailable = new Subject<IVisualOptionModel>();

	public VisualOptionManager()
	{
        Count = 0;
        _rand = new System.Random();
        SetupOptions();
	}

	public IVisualOptionModel BlankOption { get { return _blankOption; } }

	public IObservable<IVisualOptionModel> WhenOptionUsed { get { return _whenOptionUsed; } }
	public IObservable<IVisualOptionModel> WhenOptionAvailable { get { return _whenOptionAvailable; } }

    /// <summary>
    /// Where() never returns null, so this null check never fails; a fully used pool gives Next(0,
    /// 0) = 0 and then FirstOrDefault() on an empty sequence returns null.
    /// </summary>
    public IVisualOptionModel GetRandomAvailableOption()
    {
        IEnumerable<IVisualOptionModel> fullOptions = GetAvailableOptions();

        if (fullOptions != null)
        {
            int index = _rand.Next(0, fullOptions.Count());
            IEnumerable<IVisualOptionModel> remaining = fullOptions.Skip(index);
            return remaining.FirstOrDefault();
        }

        return null;
    }

	public void UseOption(CharacterVisualOptions name, int playerId)
	{
		// First throws if the name is not in the pool.
		var fullOptions = _options.First(x => x.Name == name);
		fullOptions.InUse = true;

        // The same stored instance is looked up again and emitted after its flag is set, so
        // subscribers see it as in use.
        _whenOptionUsed.OnNext(_options.First(x => x.Name == name));
	}

	public void UnuseOption(CharacterVisualOptions name)
    {
		// Null is the blank option's name and is not in the pool, so it is skipped here rather
		// than reaching First, which would throw.
		if (name != CharacterVisualOptions.Null)
		{
			var fullOptions = _options.First(x => x.Name == name);
			fullOptions.InUse = false;

			_whenOptionAvailable.OnNext(_options.First(x => x.Name == name));
		}
	}

    public IVisualOptionModel GetIfAvailable(int id)
    {
        // A missing id such as 1, 4 or 9 makes First throw InvalidOperationException rather than
        // return null.
        IVisualOptionModel option = _options.First(x => x.Id == id);
        if (option == null)
            return null;

        return option.InUse ? null : option;
    }

	public IVisualOptionModel GetIfAvailable(CharacterVisualOptions value)
	{
		IVisualOptionModel option = null;
		// Unlike the id overload, this search returns null for a name that is not in the pool,
		// such as Null.
		for (int i = 0; i < _options.Count; i++)
		{
			if (_options[i].Name == value)
			{
				option = _options[i];
				break;
			}
		}

		if (option == null)
		{
			return null;
		}

		return option.InUse ? null : option;
	}

	public void Reset()
	{
		// Flags are cleared silently: no WhenOptionAvailable events are raised.
		_options.ForEach(x => x.InUse = false);
	}

    IEnumerable<IVisualOptionModel> GetAvailableOptions()
    {
        // Returns a lazy query, so each enumeration re-reads the current InUse flags.
        return _options.Where(x => x.InUse == false);
    }

    void SetupOptions()
    {
        _options.Add(new VisualOptionModel(0, CharacterVisualOptions.Magenta, new UnityEngine.Color(1f, 0f, 0.41f)));
        _options.Add(new VisualOptionModel(2, CharacterVisualOptions.Indigo, new UnityEngine.Color(0.329f, 0f, 0.996f)));
        _options.Add(new VisualOptionModel(3, CharacterVisualOptions.Blue, new UnityEngine.Color(0f, 0.15f, 1f)));
        _options.Add(new VisualOptionModel(5, CharacterVisualOptions.Cyan, new UnityEngine.Color(0f, 0.91f, 0.996f)));
        _options.Add(new VisualOptionModel(6, CharacterVisualOptions.Green, new UnityEngine.Color(0f, 0.85f, 0.25f)));
        _options.Add(new VisualOptionModel(7, CharacterVisualOptions.Lime, new UnityEngine.Color(0.51f, 1f, 0f)));
        _options.Add(new VisualOptionModel(8, CharacterVisualOptions.Yellow, new UnityEngine.Color(0.996f, 0.714f, 0f)));
        _options.Add(new VisualOptionModel(10, CharacterVisualOptions.Red, new UnityEngine.Color(1f, 0.17f, 0f)));

        Count = _options.Count;
    }
}
