/// <summary>
/// Pause menu choices: resume, restart or map.
/// </summary>
internal enum PauseMenuOptions {
    Resume,
    Restart,
    Map
}
