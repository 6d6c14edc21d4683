/*
 * Drives the audio of one ongoing slide of a rigidbody. Starting it plays the looping slide sound
 * for the object and material and stops any earlier release sound. Each update feeds the slide
 * speed into the sound and adds to a running total, and ending it plays a release sound pitched
 * and scaled by the final speed. A per-frame loop ends the slide by itself once the rigidbody
 * nearly stops and reports this to SlideManager.
 */
using System.Collections;
using UnityEngine;

public class SlideController : ISlideController
{
	private readonly string _soundObject;
	private readonly string _material;
    private readonly string _slideString;
    private readonly string _releaseString;

	private float _totalDamage;
    
	private readonly SlideManager _slideManager;
    private readonly IWeaponAudio _weaponAudio;
    private Task _update;

	private float _slideVelocity;
	private float _pitchrange;
	private float _pitchMin = 1f;
	private float _pitchMax = 1.3f;
	private float _pitch;

	private float _volumeRange;
	private float _volumeMin;
	private float _volumeMax;
	private float _volume;

	public SlideController(SlideManager slideManager, IDamageInfo info, string objectSoundObject, string material, IWeaponAudio weaponAudio)
	{
		OriginRigidbody = info.OriginRigidbody;
		LatestDamageInfo = info;
		
        _slideManager = slideManager;
        _weaponAudio = weaponAudio;

		_soundObject = objectSoundObject;
		// Strips Unity's instance suffix so the path uses the material's base name, for example
		// "Sword/Slide/Sword_Slide_Wood".
		_material = material.Replace(" (Instance)", string.Empty);
        _slideString = _soundObject + "/Slide/" + _soundObject + "_Slide_" + _material;
        _weaponAudio.PlaySoundPositional(_slideString, OriginRigidbody.gameObject);
        
        _releaseString = _soundObject + "/Release/" + _soundObject + "_Release";
        _weaponAudio.StopSoundPositional(_releaseString,OriginRigidbody.gameObject);
        _update = new Task(HandleUpdate(), true);
	}

	public Rigidbody OriginRigidbody { get; private set; }
	public IDamageInfo LatestDamageInfo { get; private set; }

	public float GetTotal()
	{
		return _totalDamage;
	}

	public void UpdateSlide(IDamageInfo info)
	{
		LatestDamageInfo = info;

		_totalDamage += info.Slide;

        // The parameter is the squared speed times 0.002, so a speed of 10 gives 100 × 0.002 =
        // 0.2.
        _weaponAudio.UpdateParameter(_slideString, "SlideVelocity", info.Collision.relativeVelocity.sqrMagnitude*0.002f,info.OriginRigidbody.gameObject);
	}

	public void EndSlide(IDamageInfo info)
	{
        _update.Stop();
        _weaponAudio.StopSoundPositional(_slideString,OriginRigidbody.gameObject);
        _slideVelocity = info.Collision.relativeVelocity.sqrMagnitude*0.002f;
        _pitchrange = Mathf.Clamp01(_slideVelocity);
        _pitchMin = 1f;
        _pitchMax = 1.3f;
        // Pitch and volume both map the clamped slide velocity linearly. A squared speed of 225
        // gives 0.45, so pitch is 1 + 0.45 × 0.3 = 1.135 and volume is 0.9; from a squared speed
        // of 500 up they reach 1.3 and 2.
        _pitch = (_pitchrange * (_pitchMax - _pitchMin)) + _pitchMin;
        _volumeRange=Mathf.Clamp01(_slideVelocity);
        _volumeMin = 0f;
        _volumeMax = 2f;
        _volume = (_volumeRange*(_volumeMax-_volumeMin))+_volumeMin;

        _weaponAudio.PlaySoundPositional(_releaseString, info.OriginRigidbody.gameObject);
        _weaponAudio.SetPitch(_releaseString, _pitch, info.OriginRigidbody.gameObject);
        _weaponAudio.SetVolume(_releaseString, _volume, info.OriginRigidbody.gameObject);
	}

    private IEnumerator HandleUpdate()
    {
        while (true)
        {
            if (OriginRigidbody != null)
            {
                // A squared speed below 0.2, about 0.45 units per second, counts as stopped. The
                // slide then ends with the last info it received, and the manager drops it.
                if (OriginRigidbody.velocity.sqrMagnitude < 0.2f)
                {
                    EndSlide(LatestDamageInfo);
                    _slideManager.HandleSlideEndedSelf(this);
                }
            }
           yield return null;
       }
    }
}
