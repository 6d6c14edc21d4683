/// <summary>
/// Builds the AI side of a bot player. The player manager creates and spawns the bot's character
/// as for any player; the controller adds the agent that drives it on each spawn.
/// </summary>
public static class DroneFactory
{
  public static AiPlayerController CreatePlayerStandInEnemyAgent(IPlayerController player)
  {
    return new AiPlayerController(player);
  }
}
