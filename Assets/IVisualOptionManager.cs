/*
 * Set of character visual options: a random available pick, use by name for a player id, release
 * by name, lookups by id or name that return an option only if it is available, a count, a blank
 * option, a reset, and streams for options becoming used or available.
 */
using UnityEngine;
using UniRx;
using System;

public interface IVisualOptionManager {
    IObservable<IVisualOptionModel> WhenOptionUsed { get; }
    IObservable<IVisualOptionModel> WhenOptionAvailable { get; }

    int Count { get; }
    IVisualOptionModel BlankOption { get; }

    IVisualOptionModel GetRandomAvailableOption();
    void UseOption(CharacterVisualOptions name, int playerId);
    void UnuseOption(CharacterVisualOptions name);
    IVisualOptionModel GetIfAvailable(int id);
    IVisualOptionModel GetIfAvailable(CharacterVisualOptions value);
    void Reset();
}
