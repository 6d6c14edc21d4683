/*
 * Builds and owns every blood effect factory under one "Blood" container. There are two projector
 * factories (splatters and puddles), a splash factory, a drip factory and a drip puddle factory.
 * Each has its own pool names, limits and prefab from ResourceDumpMB. The read-only properties
 * expose them to callers, and RemoveAllActive clears each kind in turn.
 */
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    internal class BloodFactory : IBloodFactory {
        #region Fields

        private readonly Transform _mainContainer;

        #endregion

        #region Constructors and Destructors

        public BloodFactory(Transform parentContainer) {
            _mainContainer = new GameObject("Blood").transform;
            // All pool and active containers the factories create end up under this one object.
            _mainContainer.parent = parentContainer;

            // Soft, medium and hard limits for splatters. Puddles use 2, 4 and 6; drip puddles use
            // 48, 56 and 64.
            const int limitSoft = 6;
            const int limitMedium = 8;
            const int limitHard = 10;
            const string containerNamePool = "Splatters_Pool";
            const string containerNameActive = "Splatters_Active";
            const string itemName = "BloodSplatter";

            Splatter = new ProjectorFactory(limitSoft, limitMedium, limitHard,
                containerNamePool,
                containerNameActive,
                itemName,
                _mainContainer,
                ResourceDumpMB.Instance.BloodSplatterPrefab);

            Puddle = new ProjectorFactory(2, 4, 6,
                "Puddles_Pool",
                "Puddles_Active",
                "BloodPuddle",
                _mainContainer,
                ResourceDumpMB.Instance.BloodPuddlePrefab);

            // Splashes and drips get no limits here; each builds its own pool from _mainContainer.
            Splash = new BloodSplashFactory(_mainContainer);

            Drips = new BloodDripFactory(_mainContainer);

            // Far higher limits than the other effects, since every drip particle collision can
            // request a puddle.
            DripPuddle = new BloodDripPuddleFactory(48, 56, 64,
                                                    "DripPuddles_Pool",
                                                    "DripPuddles_Active",
                                                    "DripPuddle",
                                                    _mainContainer,
                                                    ResourceDumpMB.Instance.BloodDripPuddlePrefab);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Each factory is assigned once in the constructor and cannot be replaced from outside.
        /// </summary>
        public IProjectorFactory Splatter { get; private set; }

        public IProjectorFactory Puddle { get; private set; }

        public IBloodSplashFactory Splash { get; private set; }

        public IBloodDripFactory Drips { get; private set; }

        public IBloodDripPuddleFactory DripPuddle { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each factory clears only its own active objects.
        /// </summary>
        public void RemoveAllActive() {
            Splatter.RemoveAllActive();
            Puddle.RemoveAllActive();
            Splash.RemoveAllActive();
            Drips.RemoveAllActive();
            DripPuddle.RemoveAllActive();
        }

        #endregion
    }
}
