/// <summary>
/// Keeps the audio in step with the game speed.
/// </summary>
public interface IAudioTimeSpeedController
{
}
