/*
 * Manages a controls menu that shows player souls lined up in front of it. OpenMenu subscribes to
 * soul-spawn events, creates the view on first use, moves the view and the menu camera, cancels
 * any pending hide and shows the view. Each spawned soul is then placed along x according to a
 * running count. CloseMenu drops the subscriptions, returns the camera to standard mode and starts
 * a coroutine Task that hides the view four seconds later. Reset clears the count, the
 * subscriptions, the queued souls and the pending hide, but keeps the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Foundation.Tasks;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Components.System.Menu.ExpoModeControlsMenu
{
    public class ExpoModeControlsMenuController : IExpoModeControlsMenuController
    {
        /// <summary>
        /// The first soul sits 4 units left of the spawn point, and each later one sits 2.67 units
        /// further right.
        /// </summary>
        private readonly Vector3 _soulStartPos = new Vector3(-4, 0, 0);
        private readonly Vector3 _soulSeperation = new Vector3(2.67f, 0, 0);
        private readonly List<IDisposable> _openSubs = new List<IDisposable>();
        /// <summary>
        /// Souls reported while no view exists wait here. OpenMenu creates them once the view is
        /// shown, then empties the list.
        /// </summary>
        private readonly List<IPlayerSoulAssociation> _existingPlayers = new List<IPlayerSoulAssociation>();

        private IExpoModeControlsMenuView _view;
        private bool _menuOpen;
        private int _soulCount;
        private Task _hideTask;

        public void OpenMenu(Vector3 location)
        {
            _openSubs.Add(GameManager.Instance.MyPlayerManager.WhenPlayerSoulSpawn.Subscribe(HandleSoulCreated));
            EnsureViewExists();
            _view.SetLocation(location);
            GameManager.Instance.MyCameraModeManager.Menu(_view.CameraLocation);

            _menuOpen = true;
            // Stopping the hide started by an earlier CloseMenu keeps a reopened menu from
            // vanishing when that delay runs out.
            ResetHideTask();
            _view.Show();
            if (_existingPlayers.Count > 0)
            {
                _existingPlayers.ForEach(CreateMenuSoul);
                _existingPlayers.Clear();
            }
        }

        public void CloseMenu()
        {
            _openSubs.ForEach(x => x.Dispose());
            _openSubs.Clear();
            GameManager.Instance.MyCameraModeManager.Standard();
            _menuOpen = false;

            _hideTask = new Task(HideMenuAfter(4f));
        }

        public void Reset()
        {
            _soulCount = 0;
            _openSubs.ForEach(x => x.Dispose());
            _openSubs.Clear();
            _existingPlayers.Clear();
            ResetHideTask();
        }

        private void ResetHideTask()
        {
            if (_hideTask != null)
            {
                _hideTask.Stop();
                _hideTask = null;
            }
        }

        private IEnumerator HideMenuAfter(float time)
        {
            yield return new WaitForSeconds(time);

            _view.Hide();
        }

        private void EnsureViewExists()
        {
            if (_view == null)
            {
                _view = Object.Instantiate(ResourceDumpMB.Instance.ExpoModeControlsMenuPrefab);
                _view.SetParent(GameManager.Instance.transform);
            }
        }

        private void HandleSoulCreated(IPlayerSoulAssociation info)
        {
            if (_view != null)
            {
                CreateMenuSoul(info);
            }
            else
            {
                _existingPlayers.Add(info);
            }
        }

        private void CreateMenuSoul(IPlayerSoulAssociation info)
        {
            info.Soul.CreateView(_view.SoulSpawnPoint.position);
            // Example: with _soulCount 2 the soul lands at the spawn point plus (-4 + 5.34, 0, 0),
            // which is 1.34 units to the right.
            info.Soul.SetPosition(_view.SoulSpawnPoint.position + _soulStartPos + _soulCount*_soulSeperation);
            info.Soul.SoulSpawn();
            _soulCount++;
        }
    }
}
