/*
 * Holds two fixed pools of four team options, green and purple, and hands out a random unused
 * option from the requested team. Picking does not claim an option: UseOption and UnuseOption set
 * InUse on the stored entry whose VisualName matches. Callers must therefore call UseOption after
 * picking, or the same option can be picked again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

class TeamManager : ITeamManager
{
    readonly System.Random _rand;

    readonly List<ITeamOptionModel> _greenTeam = new List<ITeamOptionModel>();
    readonly List<ITeamOptionModel> _purpleTeam = new List<ITeamOptionModel>();

    public TeamManager()
    {
        SetupOptions();
        _rand = new System.Random();
    }

	public ITeamOptionModel GetRandomAvailableOption(TeamOption team)
	{
        IEnumerable<ITeamOptionModel> fullOptions = null;
        if (team == TeamOption.Green)
        {
            // Where is lazy, so Any, Count and Skip below each re-filter against the current InUse
            // flags.
            fullOptions = _greenTeam.Where(x => x.InUse == false);
        }
        else if (team == TeamOption.Purple)
        {
            fullOptions = _purpleTeam.Where(x => x.InUse == false);
        }
        else
        {
            // For any other team, fullOptions stays null, and the Any() call below throws after
            // this log.
            Debug.LogError("TeamManager.GetRandomAvailableOption option not implemented: " + team);
        }

        if (!fullOptions.Any())
        {
            // The empty case is only logged: Next(0, 0) then gives 0, and First() on the empty
            // sequence throws InvalidOperationException.
            Debug.LogError("TeamManager.GetRandomAvailableOption. Attempting to get team option when none left: " + team);
        }

        // The upper bound is exclusive, so with three free options index is 0, 1 or 2, and
        // Skip(index).First() returns that element.
        int index = _rand.Next(0, fullOptions.Count());
        IEnumerable<ITeamOptionModel> remaining = fullOptions.Skip(index);
        return remaining.First();
	}

	public void UseOption(ITeamOptionModel option)
	{
		if (option.Team == TeamOption.Green)
		{
			// The entry is found by VisualName, and First throws if no stored option matches.
			_greenTeam.First(x => x.VisualName == option.VisualName).InUse = true;
		}
		else if (option.Team == TeamOption.Purple)
		{
			_purpleTeam.First(x => x.VisualName == option.VisualName).InUse = true;
		}
		else
		{
			Debug.LogError("TeamManager.UseOption. option not implemented: " + option.Team);
		}
	}

	public void UnuseOption(ITeamOptionModel option)
	{
		if (option.Team == TeamOption.Green)
		{
			_greenTeam.First(x => x.VisualName == option.VisualName).InUse = false;
		}
		else if (option.Team == TeamOption.Purple)
		{
			_purpleTeam.First(x => x.VisualName == option.VisualName).InUse = false;
		}
		else
		{
			Debug.LogError("TeamManager.UseOption. option not implemented: " + option.Team);
		}
	}

    void SetupOptions()
    {
        _greenTeam.Add(new TeamOptionModel(TeamOption.Green, CharacterVisualOptions.Green1, Color.green));
        _greenTeam.Add(new TeamOptionModel(TeamOption.Green, CharacterVisualOptions.Green2, Color.green));
        _greenTeam.Add(new TeamOptionModel(TeamOption.Green, CharacterVisualOptions.Green3, Color.green));
        _greenTeam.Add(new TeamOptionModel(TeamOption.Green, CharacterVisualOptions.Green4, Color.green));

        var purple = new Color(0.843f, 0f, 0.996f);
        _purpleTeam.Add(new TeamOptionModel(TeamOption.Purple, CharacterVisualOptions.Purple1, purple));
        _purpleTeam.Add(new TeamOptionModel(TeamOption.Purple, CharacterVisualOptions.Purple2, purple));
        _purpleTeam.Add(new TeamOptionModel(TeamOption.Purple, CharacterVisualOptions.Purple3, purple));
        _purpleTeam.Add(new TeamOptionModel(TeamOption.Purple, CharacterVisualOptions.Purple4, purple));
    }
}
