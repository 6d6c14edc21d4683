/*
 * A character visual option: id, main and accent names and colors, a settable in-use flag, and an
 * assignable team.
 */
using UnityEngine;

public interface IVisualOptionModel {
    int Id { get; }
    CharacterVisualOptions Name { get; }
    CharacterVisualOptions NameAccent { get; }
    Color Color { get; }
    Color ColorAccent { get; }
    bool InUse { get; set; }
    ITeamOptionModel Team { get; }

    void SetTeam(ITeamOptionModel team);
}
