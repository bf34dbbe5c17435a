/*
 * Returns one pooled object to its queue: PutBackIntoPool deactivates the GameObject, then hands
 * the poolable and the queue to the poolable's own Repool.
 */
namespace Assets.Scripts
{
    using global::System.Collections.Generic;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Linq;
    using Assets.Scripts.System;
    using JetBrains.Annotations;
    using UnityEngine;

    public sealed class RePooler<T> where T : IPoolable<T>
    {
        private readonly GameObject poolableGO;

        private readonly Queue<T> pool;

        private readonly T poolable;

        public RePooler(T poolable, GameObject poolableGO, Queue<T> pool)
        {
            this.poolableGO = poolableGO;
            this.pool = pool;
            this.poolable = poolable;
        }

        public void PutBackIntoPool()
        {
            // activeInHierarchy is also false under an inactive parent, so a repeat call, or one
            // made while an ancestor is hidden, does nothing.
            if (!this.poolableGO.activeInHierarchy)
            {
                return;
            }

            this.poolableGO.SetActive(false);

            this.poolable.Repool(this.poolable, this.pool);
        }
    }
}
