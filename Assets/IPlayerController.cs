/// <summary>
/// One player, with its input, statistics, character and soul, and it stays across respawns.
/// </summary>
public interface IPlayerController : IPlayerEvents
{
	int Id { get; }

	/// <summary>
    /// Controller used by this player.
    /// </summary>
    IPlayerInputController Input { get; }

	/// <summary>
    /// The team and visual options used for spawning this character.
    /// </summary>
    IVisualOptionModel VisualOption { get; }

    IPlayerStatisticsController Statistics { get; }

    ICharacterController Character { get; }

    ISoulController Soul { get; }

    /// <summary>
    /// The spawn location used to spawn this character.
    /// </summary>
    ISpawnLocation SpawnLocation { get; }

    bool IsHuman { get; }

    void SetCharacter(ICharacterController character);

    void SetSpawnPoint(ISpawnLocation spawnPoint);

    void SetTeam(ITeamOptionModel team);

    void SetVisualOption(IVisualOptionModel value);

    void DoDestroy();

    /// <summary>
    /// RequestRemoval raises WhenRequestsRemoval, while RemoveCharacterImmediately skips that step.
    /// </summary>
    void RequestRemoval();

    void RemoveCharacterImmediately();

    void HandleLevelReset();

    /// <summary>
    /// Spawns at the target with no spawn delay.
    /// </summary>
    void SpawnForceInstant(UnityEngine.Transform target);

    void SpawnStart();

    void SetWorldInteractionObject(IWorldInteraction value);
}
