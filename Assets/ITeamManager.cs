/*
 * Gets a random available option for a team and marks options used or unused.
 */
using UnityEngine;
using UniRx;

public interface ITeamManager {
    ITeamOptionModel GetRandomAvailableOption(TeamOption team);
    void UseOption(ITeamOptionModel option);
    void UnuseOption(ITeamOptionModel option);
}
