using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class manages a set of pause menu buttons for events such as couch co-op
/// where each player has their own set of buttons. Internally this object is used
/// to select the correct old-event-system button for that player so they may navigate
/// the pause view menu.
/// </summary>
class PauseMenuButtonSet : MonoBehaviour {

#pragma warning disable 0649
	[SerializeField] private Button _defaultActiveButton;
#pragma warning restore 0649

	/// <summary>
	/// Moves the event system selection onto this player's default button so they can navigate the
	/// pause view from there.
	/// </summary>
	public void SelectDefault() {
		_defaultActiveButton.Select();
	}

	public void SetActive(bool value) {
		gameObject.SetActive(value);
	}
}
