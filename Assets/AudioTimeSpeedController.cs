using UniRx;

/// <summary>
/// Lowers the weapon sounds' pitch to the slow-motion speed while slow motion is on.
/// </summary>
public class AudioTimeSpeedController : IAudioTimeSpeedController
{
    private readonly IAudioMixerController _mixer;
    private bool _slowmoEnabled;
    private float _slowmoValue = 1f;

    public AudioTimeSpeedController(IAudioMixerController mixer, ITimeEvents time)
    {
        _mixer = mixer;
        time.WhenSlowmoEnabled.Subscribe(x =>
        {
            _slowmoEnabled = x;
            UpdatePitch();
        });
        time.WhenSlowmoValueSet.Subscribe(x =>
        {
            _slowmoValue = x;
            UpdatePitch();
        });
    }

    private void UpdatePitch()
    {
        _mixer.SetPitchWeapons(_slowmoEnabled ? _slowmoValue : 1f);
    }
}
