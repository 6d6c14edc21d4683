/*
 * Stands in for ICameraModeManager with members that all throw NotImplementedException, so any
 * code path that touches camera modes through this object stops with an exception instead of
 * moving a camera.
 */
using UnityEngine;

namespace Assets.Tests.Integration.MatchResults
{
    internal class MockCameraModeManager : ICameraModeManager
    {
        #region Public Methods and Operators

        public void Overview(Transform cameraTargetLocation)
        {
            throw new System.NotImplementedException();
        }

        public void Standard()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// A transition time of -1 is the default.
        /// </summary>
        public void Menu(Transform cameraTargetLocation, float transitionTimeOverride = -1)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Throws like the rest, so anything that calls this once per frame would throw on its
        /// first call.
        /// </summary>
        public void HandleUpdate()
        {
            throw new System.NotImplementedException();
        }

        public void GoToPreviousMode()
        {
            throw new System.NotImplementedException();
        }

        public void ZoomInOpening()
        {
            throw new System.NotImplementedException();
        }

        #endregion Public Methods and Operators
    }
}
