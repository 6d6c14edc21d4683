using UnityEngine;

namespace Assets.Tests.Integration.MatchResults
{
    internal class MockCamera : ICameraVignettingAdj, ICameraController
    {
        /// <summary>
        /// Both flags start false and are never reset, so they record whether each fade happened at
        /// least once.
        /// </summary>
        public bool FadeInCalled;
        public bool FadeOutCalled;

        #region Public Properties

        public Transform MyTransform { get; private set; }
        public Camera Camera { get; private set; }
        public Transform ScreenSpaceContainer { get; private set; }
        public float Fov { get; private set; }
        public float StandardFov { get; private set; }
        public float Aspect { get; private set; }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Like every method except the two fades, this throws.
        /// </summary>
        public void UpdateValues()
        {
            throw new System.NotImplementedException();
        }

        public void SetView(CameraView view)
        {
            throw new System.NotImplementedException();
        }

        public void VignettingSet(bool value)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The time argument is ignored; only the call is noted.
        /// </summary>
        public void FadeIn(float time = 0.5f)
        {
            FadeInCalled = true;
        }

        public void FadeOut(float time = 0.5f)
        {
            FadeOutCalled = true;
        }

        public void FadeSolidBlack()
        {
            throw new System.NotImplementedException();
        }

        public void SetLocation(Vector3 position, Quaternion rotation)
        {
            throw new System.NotImplementedException();
        }

        public void SetFov(float value)
        {
            throw new System.NotImplementedException();
        }

        public void SetBlurredCorners(bool value)
        {
            throw new System.NotImplementedException();
        }

        public Vector2 WorldToScreenPoint(Vector3 position)
        {
            throw new System.NotImplementedException();
        }

        #endregion Public Methods and Operators
    }
}
