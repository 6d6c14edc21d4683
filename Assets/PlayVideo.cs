/*
 * Starts the renderer's MovieTexture and the attached AudioSource together on Start; Stop halts
 * both, and both components must be present.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayVideo : MonoBehaviour
{
	private MovieTexture _movTexture;
	private AudioSource _audio;

	// Use this for initialization
	void Start()
	{
		_audio = GetComponent<AudioSource>();
		_movTexture = (MovieTexture)GetComponent<Renderer>().material.mainTexture;
		_movTexture.Play();
		_audio.Play();
	}

	public void Stop()
	{
		_audio.Stop();
		_movTexture.Stop();
	}
}
