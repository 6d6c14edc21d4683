/*
 * Changes the color of this object's Renderer material, or of its Light when there is no Renderer.
 * The Set methods change one channel at a time, and a pointer click picks a random opaque color.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler
{
	private void OnEnable()
	{
	}

	public void SetRed( float value ) { OnValueChanged( value, 0 ); }
	public void SetGreen( float value ) { OnValueChanged( value, 1 ); }
	public void SetBlue( float value ) { OnValueChanged( value, 2 ); }

	public void OnValueChanged( float value, int channel )
	{
		Color color = Color.white;
		if( GetComponent<Renderer>() != null )
		{
			// Reading Renderer.material gives this renderer its own material instance, so other
			// objects that share the asset keep their color.
			color = GetComponent<Renderer>().material.color;
		}
		else if( GetComponent<Light>() != null )
		{
			color = GetComponent<Light>().color;
		}
		// Channels 0, 1 and 2 are red, green and blue. For example, SetGreen(0.5) on a white light
		// gives (1, 0.5, 1, 1). With neither component present, the edited color is not written
		// anywhere.
		color[channel] = value;
		if( GetComponent<Renderer>() != null )
		{
			GetComponent<Renderer>().material.color = color;
		}
		else if( GetComponent<Light>() != null )
		{
			GetComponent<Light>().color = color;
		}
	}

	public void OnPointerClick( PointerEventData data )
	{
		if( GetComponent<Renderer>() != null )
		{
			GetComponent<Renderer>().material.color = new Color( Random.value, Random.value, Random.value, 1 );
		}
		else if( GetComponent<Light>() != null )
		{
			GetComponent<Light>().color = new Color( Random.value, Random.value, Random.value, 1 );
		}
	}
}
