/*
 * Plays particle bursts from a growing pool while limiting them per sender. The single
 * SingleParticleBurst child is both the first pooled item and the template for clones. BurstAt
 * takes a burst from the queue, cloning the template when the queue is empty, and passes a
 * callback that removes the sender from the active list. Repool is handed to each burst so it can
 * put itself back into the queue.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts
{
    public class ParticleBurstController : MonoBehaviour
    {
        #region FIELDS

        [UsedImplicitly]
        [SerializeField]
        private int maxBursts = 20;

        private SingleParticleBurst particleBurst;

        /// <summary>
        /// Senders with a burst in progress; a sender already listed gets no second burst until its
        /// callback removes it.
        /// </summary>
        private readonly List<GameObject> currentlyActiveSenderList = new List<GameObject>();

        #endregion

        #region PROPERTIES

        private Queue<SingleParticleBurst> BurstPool { get; set; }

        #endregion

        #region POOLING

        private void Repool(SingleParticleBurst burst, Queue<SingleParticleBurst> pool)
        {
            pool.Enqueue(burst);
        }

        #endregion

        #region AWAKE

        private void Awake()
        {
            // maxBursts sets only the queue's starting capacity.
            BurstPool = new Queue<SingleParticleBurst>(maxBursts);
            particleBurst = transform.GetComponentInChildren<SingleParticleBurst>();
            particleBurst.SetupPoolable(Repool, BurstPool);
            // The template is kept inactive, and clones made from it start inactive too.
            particleBurst.gameObject.SetActive(false);
            BurstPool.Enqueue(particleBurst);
        }

        #endregion

        #region METHODS

        public void BurstAt(GameObject senderObject, Vector3 burstPosition)
        {
            // Each active burst has its sender in the list, so this caps the active bursts.
            if (currentlyActiveSenderList.Count >= maxBursts)
            {
                return;
            }

            if (currentlyActiveSenderList.Contains(senderObject))
            {
                return;
            }

            currentlyActiveSenderList.Add(senderObject);

            if (BurstPool.Count == 0)
            {
                // The clone copies the template's settings, is parented here and is given the same
                // pool before use.
                var inst = (SingleParticleBurst)Instantiate(particleBurst);
                inst.transform.parent = transform;
                inst.SetupPoolable(Repool, BurstPool);
                BurstPool.Enqueue(inst);
            }

            var newBurst = BurstPool.Dequeue();
            newBurst.transform.position = burstPosition;
            newBurst.Burst(RemoveFromActiveBurstingObjects, senderObject);
        }

        private void RemoveFromActiveBurstingObjects(GameObject go)
        {
            currentlyActiveSenderList.Remove(go);
        }

        #endregion
    }
}
