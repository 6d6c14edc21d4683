/// <summary>
/// Internal interface of parameterless match, reset and bot add/remove calls.
/// </summary>
internal interface IAiPlayerManager
{
    void StartMatch();
    void EndMatch();
    void EndGame();
    void ResetAllPlayers();

    void AddBot();

    void RemoveBot();
}
