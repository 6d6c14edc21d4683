/*
 * Positions, parents, shows and hides its own GameObject on request, and hands out two Transforms
 * set in the Inspector as the camera location and the soul spawn point.
 */
using UnityEngine;

namespace Assets.Components.System.Menu.ExpoModeControlsMenu
{
	public class ExpoModeControlsMenuViewMB : MonoBehaviour, IExpoModeControlsMenuView
	{
		#region Editable vars
		[SerializeField] private Transform _cameraLocationRef;
		[SerializeField] private Transform _soulSpawnPointRef;
		#endregion

		#region Public Properties

		public Transform CameraLocation { get { return _cameraLocationRef; } }

		public Transform SoulSpawnPoint { get { return _soulSpawnPointRef; } }
		#endregion

		#region IMenuView Methods

		/// <summary>
		/// Sets the local position, so the point is relative to whatever parent SetParent last
		/// assigned.
		/// </summary>
		public void SetLocation(Vector3 location)
		{
			transform.localPosition = location;
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void SetParent(Transform value)
		{
			transform.parent = value;
		}

		#endregion
	}
}
