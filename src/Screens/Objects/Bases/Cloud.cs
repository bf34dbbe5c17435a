/*
 * Base for pooled, spawnable clouds. A pool hands it a repool callback and a queue through
 * SetupPoolable, a spawner gives it an initial delay through SetupSpawnable, and
 * ActivateSpawnedObject passes control to the subclass's ActivateCloud. The four start and landing
 * transforms bound the random area a subclass moves the cloud within; they have public setters and
 * are not assigned here.
 */
using System.Collections.Generic;
using Assets.Scripts.System;
using UnityEngine;
using Assets.Scripts.System.Bases;

namespace Assets.Scripts.Screens.Objects.Bases {
    public abstract class Cloud : MonoBehaviourBase, IPoolable<Cloud>, ISpawnable {
        
        protected bool CloudCanMove { get; set; }
        protected float MovementDuration { get; set; }
        
        public Transform MinLandingPoint { get; set; }
        public Transform MaxLandingPoint { get; set; }
        public Transform MinStartPoint   { get; set; }
        public Transform MaxStartPoint   { get; set; }
        /// <summary>
        /// Subclasses set this flag; other code can only read it.
        /// </summary>
        public bool FirstTimeSpawnedSinceLastGameStart { get; protected set; }
        
        protected abstract void ActivateCloud();

        #region Interface Requirements
        public float InitialDelay { get; private set; }
        public bool SpawnableWasSetup { get; private set; }
        public bool PoolableWasSetup { get; private set; }
        public Queue<Cloud> Pool { get; private set; }
        public RePooler<Cloud> RePooler { get; private set; }
        public global::System.Action<Cloud, Queue<Cloud>> Repool { get; private set; }

        public void SetupPoolable(global::System.Action<Cloud, Queue<Cloud>> repool, Queue<Cloud> pool) {
            Repool = repool;
            Pool = pool;
            // The RePooler receives this cloud, its GameObject and the pool, so a subclass can
            // return itself through RePooler.
            RePooler = new RePooler<Cloud>(this, gameObject, pool);
            PoolableWasSetup = true;
        }

        /// <summary>
        /// The delay is read at the start of each trip of the cloud control task. It has to be set
        /// before the cloud first activates.
        /// </summary>
        public void SetupSpawnable(float initialDelay) {
            InitialDelay = initialDelay;
            SpawnableWasSetup = true;
        }

        public void ActivateSpawnedObject() {
            ActivateCloud();
        }
        #endregion
    }
}
