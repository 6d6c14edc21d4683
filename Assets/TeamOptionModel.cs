/*
 * Describes one selectable team slot. Its team, the visual it applies and its color are fixed at
 * construction. InUse is the only settable member; the team manager sets it to mark the slot as
 * taken.
 */
using UnityEngine;

public interface ITeamOptionModel
{
	TeamOption Team { get; }
	CharacterVisualOptions VisualName { get; }
	Color Color { get; }
	bool InUse { get; set; }
}

class TeamOptionModel : ITeamOptionModel
{
	public TeamOptionModel(TeamOption team, CharacterVisualOptions option, Color color)
	{
		Team = team;
		VisualName = option;
		Color = color;
	}

	public TeamOption Team { get; private set; }
	public CharacterVisualOptions VisualName { get; private set; }
	public Color Color { get; private set; }
	public bool InUse { get; set; }
}
