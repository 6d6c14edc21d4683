/*
 * Plays a burst of fire effects on the logo. Sparks are emitted, then several iTween value tweens
 * run in parallel on this GameObject. On every step, each tween calls a Set method that writes to
 * a particle emission rate, the logo material's _Temperature, the light intensities or the main
 * camera's Bloom. Steam is chained through oncomplete names: a hold at SteamMin, a rise to
 * SteamMax, then a fade back. Awake caches the bloom and material before Start fires the sequence
 * once. The public Value fields mirror the latest tweened values.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class LogoContoller : MonoBehaviour
{
	public GameObject SwordyLogo;
	private Bloom _bloom;
	public float BloomStart = 8;
	public float BloomEnd;
	public float BloomTime = 1;
	public ParticleSystem Flames;
	public float FlamesStart = 1000;
	public float FlamesEnd;
	public float FlamesTime = 1;
	public ParticleSystem Steam;
	public float SteamMin;
	public float SteamMax = 1000;
	public float SteamWaitTime = 2;
	public float SteamTime = 2;
	public float SteamFadeTime = 2;
	private Material _temperature;
	public Light Light1;
	public Light Light2;
	public Light Light3;
	public float TemperatureEnd;
	public float TemperatureStart = 20;
	public float TemperatureTime = 1;
	public ParticleSystem Sparks;
	public int SparksAmount = 100;
	public ParticleSystem Drops;
	public float DropsStart = 10;
	public float DropsEnd;
	public float DropsTime = 1;
	
	public float FlamesValue;
	public float SteamValue;
	public float TemperatureValue;
	public float BloomValue;
	public float DropsValue;


	private void Awake()
	{
		// Requires a Bloom component on the camera tagged MainCamera; SetBloom writes its
		// intensity.
		_bloom = Camera.main.GetComponent<Bloom>();
		// Renderer.material returns this renderer's own instance, so temperature changes stay on
		// SwordyLogo.
		_temperature = SwordyLogo.GetComponent<Renderer>().material;
	}
	
	private void Start()
	{
		TriggerFire();
	}
	
	public void TriggerFire ()
	{
		Sparks.Emit(SparksAmount);
		StartFlames();
		WaitSteam();
		StartTemperature();
		StartLights();
		StartBloom();
		StartDrops();
	}
	
	private void StartTemperature ()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",TemperatureStart, "to",TemperatureEnd, "time",TemperatureTime, "easetype","easeOutQuart", "onupdate","SetTemp"));
	}
	private void StartLights ()
	{
		// The lights share TemperatureTime but fade linearly from a fixed 8 to 0 instead of using
		// configurable ends.
		iTween.ValueTo(gameObject,iTween.Hash("from",8f, "to",0f, "time",TemperatureTime, "easetype","linear", "onupdate","SetLights"));
	}
	private void StartBloom ()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",BloomStart, "to",BloomEnd, "time",BloomTime, "easetype","easeOutQuart", "onupdate","SetBloom"));
	}
	private void StartFlames ()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",FlamesStart, "to",FlamesEnd, "time",FlamesTime, "easetype","easeOutQuart", "onupdate","SetFlames"));
	}
	private void WaitSteam ()
	{
		// Because from and to are both SteamMin, this tween only holds the rate for SteamWaitTime
		// before StartSteam begins.
		iTween.ValueTo(gameObject,iTween.Hash("from",SteamMin, "to",SteamMin, "time",SteamWaitTime, "easetype","linear", "onupdate","SetSteam", "oncomplete","StartSteam"));
	}
	private void StartSteam ()
	{
		// Steam peaks at SteamWaitTime + SteamTime after the trigger (2 + 2 = 4 s with defaults),
		// then StopSteam fades it over SteamFadeTime.
		iTween.ValueTo(gameObject,iTween.Hash("from",SteamMin, "to",SteamMax, "time",SteamTime, "easetype","linear", "onupdate","SetSteam", "oncomplete","StopSteam"));
	}
	private void StopSteam ()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",SteamMax, "to",SteamMin, "time",SteamFadeTime, "easetype","linear", "onupdate","SetSteam"));
	}
	private void StartDrops ()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",DropsStart, "to",DropsEnd, "time",DropsTime, "easetype","easeOutQuart", "onupdate","SetDrops"));
	}

	private void SetFlames( float value)
	{
		FlamesValue = value;
		// With defaults, flames go from 1000 toward 0 under easeOutQuart, so most of the drop
		// happens early in FlamesTime.
		Flames.emissionRate = value;
	}
	private void SetSteam( float value)
	{
		SteamValue = value;
		Steam.emissionRate = value;
	}
	private void SetTemp( float value)
	{
		TemperatureValue = value;
		_temperature.SetFloat("_Temperature", value);
	}
	private void SetLights( float value)
	{
		Light1.intensity = value;
		Light2.intensity = value;
		Light3.intensity = value;
	}
	private void SetBloom( float value)
	{
		BloomValue = value;
		_bloom.bloomIntensity = value;
	}
	private void SetDrops( float value)
	{
		DropsValue = value;
		Drops.emissionRate = value;
	}
}
