public interface IMusicManager
{
    /// <summary>
    /// Play a one shot track while keeping the current track in the background.
    /// </summary>
    void PlayStinger(int track_id);

    /// <summary>
    /// The integer flags act as on or off switches passed to the music engine.
    /// </summary>
    void SetLevel(int minimum_level, int maximum_level, int urgency, int stinger, int immediately, int rendezvous);

    void Explore(int track_id, int urgency, int stinger, int immediately, int rendezvous);

    void Silence(int urgency, int stinger, int immediately, int rendezvous);
}
