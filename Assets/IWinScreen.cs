/// <summary>
/// Win screen shown for a winner and a time, defaulting to 0, that can request a scene reset.
/// </summary>
public interface IWinScreen : IRequestSceneReset {
    void ShowWinScreen(IPlayerController winner, float time = 0);
}
