using UnityEngine;

/// <summary>
/// A level's music: one Fabric music event for the whole level, whose progress parameter follows
/// the match, with stingers at match start and end. In the editor it stays silent unless
/// GlobalSettings.MusicInEditor is set.
/// </summary>
public class BaseLevelMusicMB : MonoBehaviour, ILevelMusic
{
    [SerializeField] private string _musicEvent = "Music/Level";
    [SerializeField] private string _progressParameter = "Progress";
    [SerializeField] private string _matchStartEvent = "Music/MatchStart";
    [SerializeField] private string _matchCompleteEvent = "Music/MatchComplete";

    private bool Enabled
    {
        get { return !Application.isEditor || Locator.GlobalSettings.MusicInEditor; }
    }

    public void HandleLevelBegin()
    {
        if (!Enabled)
            return;

        Locator.Audio.PlaySound(_musicEvent);
        Locator.Audio.UpdateParameter(_musicEvent, _progressParameter, 0f);
    }

    public void HandleMatchStart()
    {
        if (Enabled)
            Locator.Audio.PlaySound(_matchStartEvent);
    }

    public void HandleMatchComplete()
    {
        if (Enabled)
            Locator.Audio.PlaySound(_matchCompleteEvent);
    }

    public void HandleLevelComplete()
    {
        if (Enabled)
            Locator.Audio.StopSound(_musicEvent);
    }

    /// <summary>
    /// value is the match progress, 0 to 1.
    /// </summary>
    public void SetProgressValue(float value)
    {
        if (Enabled)
            Locator.Audio.UpdateParameter(_musicEvent, _progressParameter, value);
    }
}
