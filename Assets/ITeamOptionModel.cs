/*
 * Team option with its team, visual name, color and a settable in-use flag.
 */
using UnityEngine;

public interface ITeamOptionModel {
    TeamOption Team { get; }
    CharacterVisualOptions VisualName { get; }
    Color Color { get; }
    bool InUse { get; set; }
}
