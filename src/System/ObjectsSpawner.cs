/*
 * Pools reusable objects built from a list of prefabs and releases them one at a time on a timer.
 * Awake builds one queue per prefab and calls Reset, which restores the creation budget and, when
 * automatic spawning is on, starts a reusable task step that waits CreationDelay, creates at most
 * one object, and restarts itself. Each object is either taken from its prefab's queue or
 * instantiated, configured once, and given Repool so it can return to that same queue and refund
 * the budget. Parent-screen pause, resume and reset events drive Pause, Resume and Reset when the
 * matching inspector flags are set.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.System {
    public abstract class ObjectsSpawner<T> : MonoBehaviourBase
        where T : Component, ISpawnable, IPoolable<T> {

        /// <summary>
        /// Number of prefab entries, assigned at the end of Awake and used as the exclusive upper
        /// bound of the random prefab index.
        /// </summary>
        private int totalObjectTypes;

        /// <summary>
        /// Sealed so subclasses cannot change which standard events this spawner receives.
        /// </summary>
        protected sealed override StandardEventsTypesToListen StandardEventsToListen {
	        get { return StandardEventsTypesToListen.All; }
        }

        /// <summary>
        /// The creation budget: it starts at AmountToBeCreated, drops by one for each counted
        /// creation, and rises by one for each successful Repool.
        /// </summary>
        private int remainingToCreate;

        /// <summary>
        /// Makes repeated Pause or Resume calls do nothing.
        /// </summary>
        private bool isPaused;

        /// <summary>
        /// Built lazily by the first Spawn call and reused after that.
        /// </summary>
        private TaskQueue objectCreator;

        /// <summary>
        /// One queue per entry of objects, at the same index; InstantiateRandomObject takes from
        /// these queues and Repool adds to them.
        /// </summary>
        private List<Queue<T>> pools;

        #region inspector properties
        [UsedImplicitly] [SerializeField] private Transform objectsParent;
        [UsedImplicitly] [SerializeField] private Transform minSpawnPoint;
        [UsedImplicitly] [SerializeField] private Transform maxSpawnPoint;
        [UsedImplicitly] [SerializeField] private Transform minLandingPoint;
        [SerializeField, UsedImplicitly] private Transform maxLandingPoint;
        /// <summary>
        /// Code also handles values outside the inspector range: -1 lifts the limit in SpawnWave,
        /// and a negative value sizes each pool at 100.
        /// </summary>
        [SerializeField, UsedImplicitly, Range(1, 1000)] protected int AmountToBeCreated = 80;
        [SerializeField, UsedImplicitly, Range(0f, 100f)] protected float CreationDelay = .5f;
        [UsedImplicitly] [SerializeField] private bool spawnForever;
        [SerializeField, UsedImplicitly] bool pauseSpawningOnParentScreenPause;
        [SerializeField, UsedImplicitly] bool resetSpawnerOnParentScreenReset;
        [SerializeField, UsedImplicitly] private GameObject[] objects;
        [SerializeField, UsedImplicitly] protected bool SpawnAllAutomatically = true;
        #endregion

        #region init and pre-started spawner stuff

        protected override void MBBAwake() {
            base.MBBAwake();

            if (objects.Length == 0) {
                Debug.Log("there are no objects to spawn in " + GetType(), this.gameObject);
            }

            if (minSpawnPoint.IsNull() || maxSpawnPoint.IsNull() ||
                minSpawnPoint.transform.LocalXPos() > maxSpawnPoint.transform.LocalXPos()) {
                Debug.Log("there was a problem with the min/max spawn points", this.gameObject);
            }

            if (spawnForever && SpawnAllAutomatically) {
                Debug.Log("This spawner is set to automatically spawn objects forever. Is that what you wanted?");
                if (CreationDelay < .01f) {
                    Debug.Log("this spawner will create objects forever and too fast!");
                }
            }

            pools = new List<Queue<T>>(objects.Length);

            // create the queues to hold all the pooled objects
            for (int i = 0; i < objects.Length; ++i) {
                pools.Add(new Queue<T>(AmountToBeCreated < 0 ? 100 : AmountToBeCreated));
            }
            // Reset runs before totalObjectTypes is assigned, so totalObjectTypes is still 0 while
            // Reset starts the creator queue.
            Reset();
            totalObjectTypes = objects.Length;
        }

        #endregion

        #region spawning behavior

        /// <summary>
        /// The counter is checked before it is decremented. With remainingToCreate 3 and amount 5,
        /// this creates 3 objects and returns. An AmountToBeCreated of -1 skips the limit entirely.
        /// </summary>
        protected List<T> SpawnWave(int amount) {
            List<T> spawnedObjects = new List<T>();
            for (int i = 0; i < amount; i++) {
                if (AmountToBeCreated != -1) {
                    if (remainingToCreate <= 0) {
                        // always return
                        // (if nothing is spawned it is because spawn finished before
                        // the queue start to create more objects than allowed)
                        return spawnedObjects;
                    }
                    remainingToCreate--;
                }
                // Objects are created immediately inside this loop, without waiting for
                // CreationDelay.
                spawnedObjects.Add(CreateRandomObject());
            }

            return spawnedObjects;
        }


        /// <summary>
        /// places an objects back in the queue available to be created again
        /// </summary>
        /// <param name="o">the object to be placed in queue</param>
        /// <param name="pool">the queue to which the object is to be placed</param>
        private void Repool(T o, Queue<T> pool) {
            // Example with AmountToBeCreated 80: when the pools hold 80 objects in total, 80 > 80
            // is false, so this object is enqueued and the total becomes 81; at 81 the next
            // returned object is dropped and no budget is refunded.
            if (!spawnForever) {
                // check if total amount of "living" objects is more than allowed to survive
                // if so, it will not be added back to queue
                int spawnedObjectsCount = 0;
                for (int i = 0; i < pools.Count; i++) {
                    spawnedObjectsCount += pools[i].Count;
                }

                if (spawnedObjectsCount > AmountToBeCreated) {
                    return;
                }
            }

            pool.Enqueue(o);
            // Each successful return refunds one unit of budget, which both the timed step and
            // SpawnWave use.
            remainingToCreate++;
        }

        /// <summary>
        /// Builds the creator queue on its first use, then restarts it on every call.
        /// </summary>
        protected void Spawn(int amount) {
            if (objectCreator == null) {
                SetupObjectCreator();
            }
            objectCreator.Restart();
        }

        /// <summary>
        /// Registers a reusable queue with TaskManager that holds one step: wait CreationDelay,
        /// then create one object if spawnForever is set or budget remains. When
        /// SpawnAllAutomatically is set, the step calls Spawn, which restarts the queue, giving one
        /// creation per delay. At zero budget the loop keeps running, so objects returned through
        /// Repool are released again.
        /// </summary>
        private void SetupObjectCreator() {
            objectCreator = new TaskQueue(QueueTypes.Reusable);
            TaskManager.AddQueue(objectCreator);

            objectCreator =
                objectCreator.WaitFor(CreationDelay).Then(delegate {
                    if (spawnForever) {
                        CreateRandomObject();
                    } else {
                        if (remainingToCreate > 0) {
                            CreateRandomObject();
                            remainingToCreate--;
                        }
                    }
                    if (SpawnAllAutomatically) {
                        Spawn(remainingToCreate);
                    }
                });

            objectCreator.Start();
        }

        private T CreateRandomObject() {
            T o = InstantiateRandomObject();
            o.ActivateSpawnedObject();
            return o;
        }

        private T InstantiateRandomObject() {
            // Unity's integer Random.Range excludes its upper bound, so with 3 prefabs this yields
            // 0, 1 or 2.
            int randomIndex = UnityEngine.Random.Range(0, totalObjectTypes);
            // Reuses a waiting pooled instance of that prefab when there is one; otherwise it
            // instantiates a new copy and takes its T component.
            T o = pools[randomIndex].Count > 0
                ? pools[randomIndex].Dequeue()
                : ((GameObject)Instantiate(objects[randomIndex])).GetComponent<T>();

            // Setup runs once per object, checked through the object's own flags, so reused
            // instances skip it.
            if (!o.SpawnableWasSetup) {
                Setup(o);
            }

            if (!o.PoolableWasSetup) {
                // Binds the object to the queue of the prefab it came from, so Repool returns it
                // to that queue.
                o.SetupPoolable(Repool, pools[randomIndex]);
            }
            return o;
        }

        private void Setup(T o) {
            SetParenting(o);
            o.SetupSpawnable(CreationDelay);
            UpdateStartAndLandingPositionsForObject(o);
        }

        private void UpdateStartAndLandingPositionsForObject(T o) {
            o.MinLandingPoint = minLandingPoint;
            o.MaxLandingPoint = maxLandingPoint;
            o.MinStartPoint = minSpawnPoint;
            o.MaxStartPoint = maxSpawnPoint;
        }

        /// <summary>
        /// Reparents first and then zeroes the local position, which places the object at
        /// objectsParent's origin.
        /// </summary>
        private void SetParenting(T o) {
            o.transform.parent = objectsParent;
            o.transform.localPosition = Vector3.zero;
        }
        #endregion

        #region enable/disable

        /// <summary>
        /// Restores the budget and clears the pause flag, but leaves already pooled objects in
        /// their queues.
        /// </summary>
        protected void Reset() {
            isPaused = false;
            remainingToCreate = AmountToBeCreated;
            if (SpawnAllAutomatically) {
                Spawn(AmountToBeCreated);
            }
        }

        void Pause() {
	        if(isPaused) {
                return;
            }

            isPaused = true;
            // Pausing before any spawn only sets the flag, so resuming starts no creation.
            if (objectCreator == null) {
                return;
            }
            objectCreator.PauseCurrentStep();
        }

        void Resume() {
            if (!isPaused) {
                return;
            }

            isPaused = false;
	        if(objectCreator == null) {
		        return;
            }
            objectCreator.ResumeCurrentStep();
        }
        #endregion


	    #region game screens support
		/// <summary>
		/// When the flag is off, this returns before the base handler runs, so the base hook is
		/// skipped as well; the other two handlers work the same way.
		/// </summary>
		protected override void OnParentScreenPauseBegin() {
            if (!pauseSpawningOnParentScreenPause) {
                return;
            }
			base.OnParentScreenPauseBegin();
			Pause();
		}

		protected override void OnParentScreenPauseEnd() {
            if (!pauseSpawningOnParentScreenPause) {
                return;
            }
            base.OnParentScreenPauseEnd();
	        Resume();
		}

        protected override void OnParentScreenReset() {
            if (!resetSpawnerOnParentScreenReset) {
                return;
            }
            base.OnParentScreenReset();
            Reset();
        }
        #endregion
    }
}
