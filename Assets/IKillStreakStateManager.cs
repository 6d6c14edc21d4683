/// <summary>
/// Receives a kill count through HandleKillStreakUpdate and a death notice through HandleDeath.
/// </summary>
public interface IKillStreakStateManager
{
    void HandleKillStreakUpdate(int killCount);

    void HandleDeath();
}
