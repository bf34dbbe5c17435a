/*
 * Plain base class, not a behaviour, for an object whose scene presence is a GameObject
 * instantiated from a prefab. A subclass calls AssignPrefab first, then CreateInstance.
 * CreateInstance builds the DebugSwitches, instantiates the prefab once, names the instance after
 * the prefab and sets its starting active state. Afterwards SetActive and the Activate and
 * Deactivate methods toggle that root object: by default, activating resets its local position and
 * scale, and deactivating moves it out of the way first. Calling CreateInstance again while an
 * instance exists only logs and returns.
 */
using System;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;
using UnityEngine;
using Enums = Assets.Scripts.System.Constants.Enums;

namespace Assets.Scripts.System.Bases
{
    public abstract class SuperGameObject
    {
        /// <summary>
        /// Assigned only in CreateInstance, from debugLevel.
        /// </summary>
        protected DebugSwitches DebugSwitches;

        [SerializeField]
        [UsedImplicitly]
        private DebugLevel debugLevel;
        
        public GameObject RootGameObject
        {
            get;
            protected set;
        }

        public GameObject Prefab
        {
            get;
            protected set;
        }

        /// <summary>
        /// A null prefab is logged and ignored, leaving any earlier Prefab in place; if Prefab is
        /// still null, CreateInstance then creates nothing.
        /// </summary>
        protected void AssignPrefab(GameObject prefab)
        {
            if (!prefab.IsNull())
            {
                Prefab = prefab;
            }
            else
            {
                if (GlobalDebugSwitches.DebugErrorsEnabled)
                {
                    Debug.LogError(string.Format("[{0}] The prefab passed to create the enemy is null. "
                                + "It should not be null. The Enemy not created.", GetType()));
                }
            }
        }

        protected virtual void CreateInstance(Enums.Active startActive = Enums.Active.No)
        {
            if (WeAlreadyHaveAnInstance())
            {
                if (DebugSwitches.LevelAllows(DebugLevel.Info))
                {
                    Debug.Log(string.Format("We tried to create an instance of {0} "
                                            + "but it was already instantiated.",
                                            RootGameObject.name));
                }
                return;
            }

            DebugSwitches = new DebugSwitches(debugLevel);
            
            CreateGOFromPrefab();

            // A failed instantiation was logged above and leaves nothing to show or hide.
            if (TheRootGOInstanceWasProperlyCreatedFromThePrefab())
            {
                // With the default startActive of No, the new instance goes through
                // DeactivateRootGO with its default, so it is moved out of the way and then
                // deactivated.
                SetActive(startActive == Enums.Active.Yes);
            }
        }

        private void CreateGOFromPrefab()
        {
            TryToCreateRootGOtInstanceFromPrefab();
            if (TheRootGOInstanceWasProperlyCreatedFromThePrefab())
            {
                // Copying the prefab's name drops the clone suffix that Unity adds to instantiated
                // objects.
                RootGameObject.name = Prefab.name;
            }
            else
            {
                if (GlobalDebugSwitches.DebugErrorsEnabled)
                {
                    Debug.LogError(string.Format("[{0}] We tried to instantiate failed.", GetType()));
                }
            }
        }

        public void SetActive(bool active)
        {
            if (active)
            {
                ActivateRootGO();
            }
            else
            {
                DeactivateRootGO();
            }
        }

        /// <summary>
        /// RootGameObject is used here and in ActivateRootGO without a null check, so both expect
        /// an instance to exist already.
        /// </summary>
        public void DeactivateRootGO(bool setOutOfTheWay = true)
        {
            if (setOutOfTheWay)
            {
                RootGameObject.SetOutOfTheWay();
            }
            RootGameObject.SetActive(false);
        }

        public void ActivateRootGO(bool resetPositionAndScale = true)
        {
            if (resetPositionAndScale)
            {
                ResetRootGOLocalPositionAndScale();
            }
            RootGameObject.SetActive(true);
        }

        private void TryToCreateRootGOtInstanceFromPrefab()
        {
            // ReSharper disable once BuiltInTypeReferenceStyle
            RootGameObject = Prefab.IsNull() ? null : (GameObject)UnityEngine.Object.Instantiate(Prefab);
        }

        /// <summary>
        /// This check and WeAlreadyHaveAnInstance come down to the same non-null test on
        /// RootGameObject; one is asked before instantiating and the other after.
        /// </summary>
        private bool TheRootGOInstanceWasProperlyCreatedFromThePrefab()
        {
            return WeHaveNonNullRootGOInstance();
        }

        // ReSharper disable once InconsistentNaming
        private bool WeAlreadyHaveAnInstance()
        {
            return WeHaveNonNullRootGOInstance();
        }

        // ReSharper disable once InconsistentNaming
        private bool WeHaveNonNullRootGOInstance()
        {
            return !RootGameObject.IsNull();
        }

        /// <summary>
        /// Both values are local, so the root ends up at its parent's origin with a local scale of
        /// one.
        /// </summary>
        private void ResetRootGOLocalPositionAndScale()
        {
            ResetRootGOLocalPosition();
            ResetRootGOScale();
        }

        private void ResetRootGOLocalPosition()
        {
            RootGameObject.transform.localPosition = Vector3.zero;
        }

        private void ResetRootGOScale()
        {
            RootGameObject.transform.localScale = Vector3.one;
        }
    }
}
