/*
 * A mutable step record shared by all three kinds of TaskQueue step; StepType decides which of
 * Action, SecondsToWait, Condition and Timeout are read.
 */
namespace Assets.Scripts.System.Managers.TaskManager {
    using global::System;
    using UnityEngine;

    public class TaskQueueStep {
        private string timeoutDebugString = string.Empty;

        public StepTypes StepType { get; set; }
        public float RunningTime { get; set; }
        public Action Action { get; set; }
        public float SecondsToWait { get; set; }
        public UntilTaskPredicate Condition { get; set; }
        public float Timeout { get; set; }
        public string TimeoutDebugString {
            get { return timeoutDebugString; }
            set { timeoutDebugString = value; }
        }

        public bool Paused { get; set; }

        /// <summary>
        /// TaskQueue casts this to int to pick one of its three step cache stacks, so member order
        /// must match those stacks.
        /// </summary>
        public enum StepTypes {
            Action,
            TimeWait,
            ConditionWait
        }
    }
}
