/*
 * On each right click, tweens the SwordyLogo material's _Temperature from TemperatureStart to
 * TemperatureEnd over TemperatureTime, mirroring each step into TemperatureValue. With the
 * defaults it goes from 200 to 10 in 5 s. easeOutQuart puts most of that drop early.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class logo_cooldownEATrailer : MonoBehaviour
{
	public GameObject SwordyLogo;
	private Material _temperature;
	public float TemperatureValue;
	
	public float TemperatureStart = 200;
	public float TemperatureEnd = 10;
	public float TemperatureTime = 5;

	private void Start()
	{
		// Renderer.material returns this renderer's own instance, so only SwordyLogo's temperature
		// changes.
		_temperature = SwordyLogo.GetComponent<Renderer>().material;
	}
	
	private void Update()
	{
		if(Input.GetMouseButtonDown(1))
		{
			TriggerFire();
		}
	}
	
	public void TriggerFire ()
	{
		StartTemperature();
	}
	
	private void StartTemperature ()
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",TemperatureStart, "to",TemperatureEnd, "time",TemperatureTime, "easetype","easeOutQuart", "onupdate","SetTemp"));
	}

	private void SetTemp( float value)
	{
		TemperatureValue = value;
		_temperature.SetFloat("_Temperature", value);
	}

}
