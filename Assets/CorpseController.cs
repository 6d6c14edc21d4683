/*
 * Decompose squashes one object's y scale to 0.01 and fades the body by raising its material's
 * cutoff from 0.01 to 1 over the same time, then destroys the corpse. The corpse registers with
 * the corpse manager on Start and deregisters when the fade completes, or on destroy if it is
 * still registered.
 */
using UnityEngine;

public class CorpseController : MonoBehaviour, ICharacterCorpse {
	
	private const string _cutoffString = "_Cutoff";
	
	private GameObject _body;
	private Material _material;
	private float _cutoff;
	private bool _registered;
	private float _min = 0.01f;
		
	private void Start() {
		RegisterCorpse(true);
	}
	
	private void OnDestroy() {
		if(_registered) RegisterCorpse(false);
	}
	
	public void Decompose(GameObject squishy, float time, GameObject body) {
		iTween.ScaleTo(squishy, iTween.Hash("y", _min, "time", time, "easetype", "linear", "oncomplete", "Expire"));
		_body = body;
		// Reading Renderer.material gives this renderer its own material instance, so the cutoff
		// change affects only this body.
		_material = _body.GetComponent<Renderer>().material;
		iTween.ValueTo(gameObject, iTween.Hash("from", _min, "to", 1, "time", time, "easetype", "linear", "onupdate", "UpdateCutOff", "oncomplete", "HandleTweenComplete"));
	}
	
	public void UpdateCutOff(float newValue) {
		// Maps tween value v to 2v−1 with a floor of 0.01, so the cutoff holds at 0.01 for the
		// first half; v 0.75 gives 0.5.
		_cutoff = Mathf.Max((newValue * 2) - 1, 0.01f);
		_material.SetFloat(_cutoffString, _cutoff);
	}
	
	public void HandleTweenComplete() {
		// Deregistration happens before Destroy, so OnDestroy sees _registered false and does not
		// deregister again.
		RegisterCorpse(false);
		Expire();
	}

	public void HandleDeath(Color color)	{ }
	
	public void Expire() {
		Destroy(gameObject);
	}
			
	private void RegisterCorpse(bool value) {
		if(value) {
			_registered = true;
			GameManager.Instance.CorpseManager.RegisterCorpse(this);
		} else {
			_registered = false;
			GameManager.Instance.CorpseManager.DeregisterCorpse(this);
		}
	}
}
