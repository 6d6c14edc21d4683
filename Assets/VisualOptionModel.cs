/*
 * Holds one character visual whose Name and Color can be temporarily replaced by a team's. The
 * constructor copies both into NameAccent and ColorAccent, which keep the original values. SetTeam
 * swaps in the team's visual and color, or restores the originals when the team is Null.
 */
using UnityEngine;

public interface IVisualOptionModel
{
	int Id { get; }
	CharacterVisualOptions Name { get; }
    CharacterVisualOptions NameAccent { get; }
	Color Color { get; }
	Color ColorAccent { get; }
    bool InUse { get; set; }
	ITeamOptionModel Team { get; }
	void SetTeam(ITeamOptionModel team);
}

public class VisualOptionModel : IVisualOptionModel
{
    public VisualOptionModel(int id, CharacterVisualOptions name, Color color)
	{
        Id = id;
		Name = name;
        NameAccent = name;
		Color = color;
        ColorAccent = color;
    }

    public int Id { get; private set; }
	public CharacterVisualOptions Name { get; private set; }
	public CharacterVisualOptions NameAccent { get; private set; }
    public Color Color { get; private set; }
	public Color ColorAccent { get; private set; }
    public bool InUse { get; set; }
	public ITeamOptionModel Team { get; private set; }

	public void SetTeam(ITeamOptionModel team)
	{
		Team = team;
		// team must not be null, because team.Team is read here. Passing an option whose Team is
		// Null removes the override while still storing that option in Team.
		if (team.Team != TeamOption.Null)
		{
			Name = team.VisualName;
			Color = team.Color;
		}
		else 
		{
			// Restoring from the accent copies undoes any earlier team override, since those
			// copies are set only in the constructor.
			Name = NameAccent;
			Color = ColorAccent;
		}
	}
}
