using System.Collections.Generic;
using UnityEngine;

namespace Assets.Tests.Integration.MatchResults
{
    internal class MockPointOfInterestController : IPointOfInterestController
    {
        #region Public Properties

        public Vector3 AverageCenter { get; private set; }
        public Vector3 AverageCenterSmooth { get; private set; }
        public Rect PoiRect { get; private set; }
        public Rect PoiRectMargin { get; private set; }

        public Vector3 CalcCenter()
        {
            throw new System.NotImplementedException();
        }

        public float MinY { get; private set; }

        public void UpdateValues()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Nothing is stored, so a later GetPoiList has no list to return.
        /// </summary>
        public void AddPointOfInterest(Transform obj)
        {
        }

        public void RemovePointOfInterest(Transform obj)
        {
        }

        public List<Transform> GetPoiList()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// A constant 0 reports no height change to any caller.
        /// </summary>
        public float TargetHeightDelta()
        {
            return 0;
        }

        #endregion Public Properties
    }
}
