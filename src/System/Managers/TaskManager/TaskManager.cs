namespace Assets.Scripts.System.Managers.TaskManager {
    using global::System;
    using Assets.Scripts.System.Bases;
    using global::System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Advances every registered TaskQueue once per frame. The lists are static, so all queues
    /// share one driver. Finished disposable queues are pooled in QueueCache so WaitFor and
    /// WaitUntil can reuse them.
    /// </summary>
    public class TaskManager : ManagedBase {
        private static readonly Stack<TaskQueue> QueueCache = new Stack<TaskQueue>(50);
        private static readonly List<TaskQueue> Queues = new List<TaskQueue>(50);
        private static readonly Stack<TaskQueue> ToBeRemoved = new Stack<TaskQueue>(15);
        private static readonly Stack<TaskQueue> ToBeAdded = new Stack<TaskQueue>(15);

        #region monobehaviour
        protected override void OnMBBEnable() {
            base.OnMBBEnable();
            IsManager = true;
        }

        private void Update() {
            // handle added/removed queues first
            HandleQueuesToBeRemoved();
            HandleQueuesToBeAdded();
            
            // Iterating backwards lets RemoveAt(i) run without shifting entries that have not been
            // visited yet.
            for (var i = Queues.Count - 1; i >= 0; i--) {
                if (!Queues[i].CanBeAdvanced)
                    continue;

                Queues[i].AdvanceQueue();
                // Reusable queues stay in the list after completing until they are removed
                // explicitly.
                if (Queues[i].QueueType == QueueTypes.Reusable)
                    continue; // nothing to do with reusable type queues

                if (!Queues[i].IsComplete) continue;
                // recycle it
                QueueCache.Push(Queues[i]);

                // remove queue from list, it has been completed
                Queues.RemoveAt(i);
            }
        }

        private void HandleQueuesToBeRemoved() {
            var queuesToRemove = ToBeRemoved.Count;
            if (queuesToRemove == 0) return;

            for (int i = 0; i < queuesToRemove; i++) {
                // Explicitly removed queues are reusable and stay with their owners, so they are
                // not pooled.
                Queues.Remove(ToBeRemoved.Pop());
            }
            ToBeRemoved.Clear(); // always clear stack at the end
        }

        private void HandleQueuesToBeAdded() {
            var queuesToAdd = ToBeAdded.Count;
            if (queuesToAdd == 0) return;

            for (int i = 0; i < queuesToAdd; i++) 
                Queues.Add(ToBeAdded.Pop());
            ToBeAdded.Clear(); // always clear stack at the end
        }
        #endregion

        #region public static
        /// <summary>
        /// Stops all queues at once
        /// </summary>
        public static void StopAllTaskQueues() {
            // Every queue is stopped, and the reusable counter is lowered for each reusable queue
            // not already counted out by RemoveQueueIfExists, so it matches the now-empty list.
            for (int i = Queues.Count, j = 0; j < i; j++) {
                Queues[j].Stop();

                // pools the queue back into the cache, unless Stop left its last step in it or
                // it is reusable and stays with its owner
                if (Queues[j].IsComplete && Queues[j].QueueType != QueueTypes.Reusable)
                    QueueCache.Push(Queues[j]);
                if (Queues[j].QueueType == QueueTypes.Reusable && !ToBeRemoved.Contains(Queues[j]))
                    TotalReusableQueues--;
            }
            Queues.Clear();
        }

        public static int TotalReusableQueues { get; private set; }

        public static int TotalDisposableQueues {
            get {
                var returnValue = Queues.Count - TotalReusableQueues;
                // AddQueue counts a queue before it reaches Queues, so for one frame the reusable
                // count can exceed Queues.Count. The result is clamped at zero for that case.
                return returnValue <= 0 ? 0 : returnValue;
            }
        }
        public static int TotalQueueCache { get { return QueueCache.Count; } }

        public static void AddQueue(TaskQueue queue) {
            if (queue == null)
                throw new Exception("Queue cannot be null");
            if (queue.QueueType != QueueTypes.Reusable)
                throw new Exception("Only reusable queues can be passed to this method.");

            // A duplicate, listed or still waiting to be added, is only logged, not thrown.
            if (!Queues.Contains(queue) && !ToBeAdded.Contains(queue)) {
                TotalReusableQueues++;
                ToBeAdded.Push(queue);
                queue.AddedToTaskManager = true;
            }
            else {
                Debug.LogError("queues list already contains this queue");
            }
        }

        /// <summary>
        /// This won't throw any exceptions in case the queue is not found
        /// in the queue storage directory.
        /// </summary>
        public static void RemoveQueueIfExists(TaskQueue queue) {
            // Disposable queues leave the list by themselves once they complete.
            if (queue.QueueType != QueueTypes.Reusable) {
                Debug.LogError("Only reusable TaskQueues can be removed manually.");
                return;
            }

            if (Queues.Contains(queue)) {
                TotalReusableQueues--;
                ToBeRemoved.Push(queue);
                queue.AddedToTaskManager = false;
            }
            else {
                Debug.LogError("The passed queue was not found in the queues list!");
            }
        }


        /// <summary>
        /// Starts a queue that waits for the given time.
        /// </summary>
        /// <param name="seconds">The time to wait for</param>
        public static TaskQueue WaitFor(float seconds) { return WaitFor(seconds, null); }
        /// <param name="seconds">The seconds to wait for</param>
        /// <param name="queue">the supposed queue to use</param>
        public static TaskQueue WaitFor(float seconds, TaskQueue queue) {
            if (queue == null)
                queue = QueueCache.Count > 0 ? QueueCache.Pop() : new TaskQueue();
            if (!Queues.Contains(queue) && !ToBeAdded.Contains(queue)) {
                if (queue.QueueType == QueueTypes.Reusable)
                    TotalReusableQueues++;

                Queues.Add(queue);
            }
            queue.AddedToTaskManager = true;
            queue.Start();
            // The wait is queued behind the initial zero-second step and any steps the queue
            // already holds.
            return queue.WaitFor(seconds);
        }

        /// <summary>
        /// Starts a queue that waits until the condition is met or the timeout passes.
        /// </summary>
        public static TaskQueue WaitUntil(UntilTaskPredicate condition, TaskQueue queue, float timeout, string debugTimeoutMessage) {
            if (queue != null && queue.QueueType != QueueTypes.Reusable)
                throw new Exception("Only reusable queues can be passed to this method.");

            if (queue == null)
                queue = QueueCache.Count > 0 ? QueueCache.Pop() : new TaskQueue();

            if (!Queues.Contains(queue) && !ToBeAdded.Contains(queue)) {
                Queues.Add(queue);

                if (queue.QueueType == QueueTypes.Reusable)
                    TotalReusableQueues++;
            }

            queue.AddedToTaskManager = true;
            queue.Start();
            return queue.WaitUntil(condition, timeout, debugTimeoutMessage);
        }

        /// <summary>
        /// A timeout of -1 means no timeout, because StepTimedOut requires Timeout &gt; 0.
        /// </summary>
        public static TaskQueue WaitUntil(UntilTaskPredicate condition) { return WaitUntil(condition, -1, string.Empty); }
        public static TaskQueue WaitUntil(UntilTaskPredicate condition, float timeout, string debugTimeoutMessage) { return WaitUntil(condition, null, timeout, debugTimeoutMessage); }
        public static TaskQueue WaitUntil(UntilTaskPredicate condition, TaskQueue queue) { return WaitUntil(condition, queue, -1, string.Empty); }
        #endregion
    }
}
