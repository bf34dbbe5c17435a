/*
 * Plays a one-shot particle effect taken from an object pool and returns it to that pool once the
 * effect has finished. The pool owner calls SetupPoolable first, passing the queue this object
 * belongs to, which builds the RePooler that Burst later uses. Burst then activates the object,
 * plays the particle system and waits through TaskManager until no particles remain alive. Only
 * then does it stop the system, put the object back into the pool and call the caller's callback
 * with the sender object.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.System;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts
{
    [RequireComponent(typeof(ParticleSystem))]
    [UsedImplicitly]
    public sealed class SingleParticleBurst : MonoBehaviour, IPoolable<SingleParticleBurst>
    {
        #region IPoolable implementation

        public Queue<SingleParticleBurst> Pool { get; private set; }

        public RePooler<SingleParticleBurst> RePooler { get; private set; }

        public bool PoolableWasSetup { get; private set; }

        public Action<SingleParticleBurst, Queue<SingleParticleBurst>> Repool { get; private set; }

        public void SetupPoolable(Action<SingleParticleBurst, Queue<SingleParticleBurst>> repool,
                                  Queue<SingleParticleBurst> pool)
        {
            Repool = repool;
            Pool = pool;
            // Built here from the same pool queue, so Burst cannot return the object to a pool
            // until SetupPoolable has run.
            RePooler = new RePooler<SingleParticleBurst>(this, gameObject, pool);
            PoolableWasSetup = true;
        }

        #endregion

        public void Burst(Action<GameObject> callback, GameObject senderObject)
        {
            // A looping system keeps emitting, so the IsAlive wait below would never end; such
            // systems are refused before anything is activated.
            if (particleSystem.loop)
            {
                Debug.LogError("looping particle systems cannot be bursts!");
                return;
            }

            gameObject.SetActive(true);
            particleSystem.Play();

            TaskManager.WaitUntil(t => !particleSystem.IsAlive())
                       .Then(() =>
                             {
                                 particleSystem.Stop();
                                 RePooler.PutBackIntoPool();
                                 // The callback runs only after the object has been handed back to
                                 // the pool, so the caller learns of the end of the effect last.
                                 callback(senderObject);
                             });
        }
    }
}
