/*
 * Adds a three-stage start-up to the shared behaviour base: DoBeforeSSWakeUp, then SSWakeUp, then
 * DoAfterSSWakeUp, each doing its work at most once. Each stage sets its own flag, and the last
 * one also sets IsOperational; once that is true, every stage returns early with an
 * already-operational warning. Nothing here enforces the order of the stages, which is left to the
 * caller. When the base call returns early, an override that calls it still runs the rest of its
 * own body.
 */
using Assets.Scripts.System.Constants;
using UnityEngine;

namespace Assets.Scripts.System.Bases
{
    public abstract class ManagedBase : MonoBehaviourBase
    {
        private bool ranDoBeforeSSWakeUp;
        private bool ranSSWakeUp;
        private bool ranDoAfterSSWakeUp;

        public bool IsOperational { get; protected set; }

        public bool IsManager { get; protected set; }

        public int LoadPriority { get; protected set; }

        /// <summary>
        /// Runs on every enable, so these defaults come back each time the object is re-enabled; an
        /// override that sets its own value after the base call, as Singleton does, keeps that
        /// value.
        /// </summary>
        protected override void OnMBBEnable()
        {
            base.OnMBBEnable();
            IsManager = false;
            LoadPriority = 1000;
        }

        protected override void MBBAwake()
        {
            base.MBBAwake();
            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.LogWarning(string.Format("{0} awoke", GetType()));
            }
        }

        public virtual void DoBeforeSSWakeUp()
        {
            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.LogWarning(string.Format("{0} base FirstInitStep()", GetType()));
            }
            // A second call, or any call after DoAfterSSWakeUp has finished, only warns and leaves
            // the stage flag unchanged.
            if (IsOperational || ranDoBeforeSSWakeUp)
            {
                AlreadyOperationalMessage();
                return;
            }
            ranDoBeforeSSWakeUp = true;
            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.LogError("finished DoBeforeSSWakeUp " + GetType());
            }
        }

        public virtual void SSWakeUp()
        {
            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.LogWarning(string.Format("{0} base SecondInitStep()", GetType()));
            }
            if (IsOperational || ranSSWakeUp)
            {
                AlreadyOperationalMessage();
                return;
            }
            ranSSWakeUp = true;
            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.LogError("finished SSWakeUp " + GetType());
            }
        }

        public virtual void DoAfterSSWakeUp()
        {
            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.LogWarning(string.Format("{0} base ThirdInitStep() \n\n\n {1}", GetType(), IsOperational));
            }
            if (IsOperational || ranDoAfterSSWakeUp)
            {
                AlreadyOperationalMessage();
                return;
            }
            // This is the only place in this class that sets IsOperational to true.
            IsOperational = true;
            ranDoAfterSSWakeUp = true;
            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.LogError("finished DoAfterSSWakeUp " + GetType());
            }
        }

        private void AlreadyOperationalMessage()
        {
            if (DebugSwitches.LevelAllows(DebugLevel.Warning))
            {
                Debug.LogWarning(string.Format("{0} is already operational.", GetType()));
            }
        }
    }
}
