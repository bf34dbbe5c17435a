using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Concentrators;
using UnityEngine;

namespace Assets.Scripts.System.Managers.TaskManager {
    /// <summary>
    /// A FIFO of steps in which AdvanceQueue handles only the front step per call. Disposable
    /// queues return finished steps to static per-type caches. Reusable queues keep them in
    /// completedSteps so Restart can replay them.
    /// </summary>
    public class TaskQueue {
        private const string QueueIsNotReusableExceptionMessage =
            "A TaskQueue that is not of Reusable type cannot use pause/resume/restart";
        private const string QueueWasNotAddedToTheTaskManagerListMessage = "This queue was never added to the taskmanager! It will never run.";

        private QueueTypes queueType = QueueTypes.Disposable;
        private readonly Queue<TaskQueueStep> steps = new Queue<TaskQueueStep>(10);
        private readonly Queue<TaskQueueStep> completedSteps = new Queue<TaskQueueStep>(10);

        private readonly DebugSwitches debugSwitches = new DebugSwitches(GlobalDebugSwitches.GlobalDebugLevel);

        public TaskQueue(QueueTypes queueType) { Init(queueType); }
        public TaskQueue() { Init(QueueTypes.Disposable); }

        #region cache
        /// <summary>
        /// Indexed by (int)StepType with one stack per StepTypes member, so a new step type needs
        /// another stack here.
        /// </summary>
        private static readonly List<Stack<TaskQueueStep>> StepCacheSpecial = new List<Stack<TaskQueueStep>>(3) {
            new Stack<TaskQueueStep>(200),
            new Stack<TaskQueueStep>(200),
            new Stack<TaskQueueStep>(200),
        };
        #endregion

        /// <summary>
        /// Recycled steps get this predicate instead of their old one, so pooled steps do not keep
        /// captured objects alive.
        /// </summary>
        private static readonly UntilTaskPredicate EmptyUntilTaskPredicate = t => true;

        #region public
        public bool CanBeAdvanced { get; private set; }
        public bool AddedToTaskManager { get; set; }
        /// <summary>
        /// A new queue is never complete, because Init always enqueues a step.
        /// </summary>
        public bool IsComplete { get { return steps.Count == 0; } }
        public bool IsPaused { get { return steps.Count != 0 && steps.Peek().Paused; } }
        public QueueTypes QueueType { get { return queueType; } }

        private void Init(QueueTypes type) {
            CanBeAdvanced = false;
            queueType = type;

            // Because only one step advances per frame, this zero-second wait uses up the first
            // advance. The first real step therefore runs on the second frame after Start.
            var dummyStep = NewStep(TaskQueueStep.StepTypes.TimeWait);
            // A freshly constructed step defaults to Action, the first enum member, so the type is
            // set explicitly.
            dummyStep.StepType = TaskQueueStep.StepTypes.TimeWait;
            dummyStep.SecondsToWait = 0f;

            steps.Enqueue(dummyStep);
        }

        public void ThenRestart() { Then(Restart); }
        // The action is the front step while it runs and is dequeued right after, so it pauses the
        // step that follows it.
        public void ThenPause() { Then(() => { if (steps.Count > 1) steps.ElementAt(1).Paused = true; }); }

        /// <summary>
        /// Just a way to invert the action/1frame wait flow of a chain of step calls
        /// </summary>
        public TaskQueue Run(Action action) {
            var step = NewStep(TaskQueueStep.StepTypes.Action);
            step.StepType = TaskQueueStep.StepTypes.Action;
            step.Action = action;

            steps.Enqueue(step);
            return this;
        }
        /// <summary>
        /// Just a way to invert the action/1frame wait flow of a chain of step calls
        /// </summary>
        public TaskQueue Then(Action action) { return Run(action); }

        /// <summary>
        /// Just a way to invert the Wait/Escape flow on a chain of step calls
        /// </summary>
        public TaskQueue ThenWaitFor(float seconds) { return WaitFor(seconds); }
        /// <summary>
        /// Just a way to invert the Wait/Escape flow on a chain of step calls
        /// </summary>
        public TaskQueue WaitFor(float seconds) {
            var step = NewStep(TaskQueueStep.StepTypes.TimeWait);
            step.StepType = TaskQueueStep.StepTypes.TimeWait;
            step.SecondsToWait = seconds;

            steps.Enqueue(step);
            return this;
        }
        /// <summary>
        /// Just a way to invert the Wait/Escape flow on a chain of step calls
        /// </summary>
        public TaskQueue WaitUntil(UntilTaskPredicate condition) { return ThenWaitUntil(condition, -1, string.Empty); }
        /// <summary>
        /// Just a way to invert the Wait/Escape flow on a chain of step calls
        /// </summary>
        public TaskQueue WaitUntil(UntilTaskPredicate condition, float timeout, string timeoutDebugMessage) { return ThenWaitUntil(condition, timeout, timeoutDebugMessage); }
        /// <summary>
        /// Just a way to invert the Wait/Escape flow on a chain of step calls
        /// </summary>
        public TaskQueue ThenWaitUntil(UntilTaskPredicate condition) { return ThenWaitUntil(condition, -1, string.Empty); }
        /// <summary>
        /// Just a way to invert the Wait/Escape flow on a chain of step calls
        /// </summary>
        public TaskQueue ThenWaitUntil(UntilTaskPredicate condition, float timeout, string timeoutDebugMessage) {
            var step = NewStep(TaskQueueStep.StepTypes.ConditionWait);
            step.StepType = TaskQueueStep.StepTypes.ConditionWait;
            step.Condition = condition;
            step.Timeout = timeout;
            step.TimeoutDebugString = timeoutDebugMessage;

            steps.Enqueue(step);
            return this;
        }

        public void Stop() {
            // each cache stack contains the steps of a single step type
            while (steps.Count > 1) {
                // Dequeue takes from the head, so every step except the last-enqueued one is
                // recycled, and that last step stays queued.
                var cachedStep = steps.Dequeue();
                FreeTaskQueueStepDelegatesReferences(cachedStep);
                StepCacheSpecial[(int)cachedStep.StepType].Push(cachedStep);
            }
        }

        public void PauseCurrentStep() {
            // Only the front step is flagged, but AdvanceQueue skips the whole queue while that
            // flag is set. The missing-manager log does not stop the flag from being set.
            if (QueueType != QueueTypes.Reusable)
                throw new Exception(QueueIsNotReusableExceptionMessage);

            if (steps.Count == 0) return;
            steps.Peek().Paused = true;

            if (!AddedToTaskManager && debugSwitches.LevelAllows(DebugLevel.Error)) Debug.LogError(QueueWasNotAddedToTheTaskManagerListMessage);
        }

        public void ResumeCurrentStep() {
            if (QueueType != QueueTypes.Reusable)
                throw new Exception(QueueIsNotReusableExceptionMessage);

            if (steps.Count == 0) return;
            if (!steps.Peek().Paused) return;
            steps.Peek().Paused = false;

            if (!AddedToTaskManager && debugSwitches.LevelAllows(DebugLevel.Error)) Debug.LogError(QueueWasNotAddedToTheTaskManagerListMessage);
        }

        public void Restart() {
            if (QueueType != QueueTypes.Reusable)
                throw new Exception(QueueIsNotReusableExceptionMessage);

            // Unfinished steps are reset and appended after the finished ones, and then everything
            // moves back. For example, with A done and B, C pending, the queue replays as A, B, C.
            CanBeAdvanced = false;
            while (steps.Count > 0)
                HandleDequeuedStep(steps.Dequeue());
            while (completedSteps.Count > 0)
                steps.Enqueue(completedSteps.Dequeue());
            Start();
        }

        public void Start() {
            CanBeAdvanced = true;
            if (!AddedToTaskManager && debugSwitches.LevelAllows(DebugLevel.Error)) Debug.LogError(QueueWasNotAddedToTheTaskManagerListMessage);
        }
        #endregion

        #region private
        public void AdvanceQueue() {
            if (IsComplete) return;
            if (steps.Peek().Paused) return;

            var step = steps.Peek();
            // Time accumulates before the checks. A zero-second wait ends on its first advance,
            // and the predicate receives seconds including the current frame.
            step.RunningTime += Time.deltaTime;

            switch (step.StepType) {
                case TaskQueueStep.StepTypes.Action:
                    // If the action throws, the step is not dequeued and stays at the front.
                    step.Action.Invoke();
                    HandleDequeuedStep(steps.Dequeue());

                    break;
                case TaskQueueStep.StepTypes.TimeWait:
                    if (step.RunningTime >= step.SecondsToWait)
                        HandleDequeuedStep(steps.Dequeue());

                    break;
                case TaskQueueStep.StepTypes.ConditionWait:
                    // waits until condition is filled
                    if (step.Condition(step.RunningTime) || StepTimedOut(step)) {
                        if (StepTimedOut(step)) if (debugSwitches.LevelAllows(DebugLevel.Error)) Debug.LogError("TaskQueue timeout! Debug message: " + step.TimeoutDebugString);
                        HandleDequeuedStep(steps.Dequeue());
                    }

                    break;
            }
        }

        private void HandleDequeuedStep(TaskQueueStep s) {
            if (queueType != QueueTypes.Reusable) {
                FreeTaskQueueStepDelegatesReferences(s);
                StepCacheSpecial[(int)s.StepType].Push(s);
                // recycle!
            }
            else {
                //reset step state if this is a reusable queue
                s.Paused = false;
                s.RunningTime = 0;

                // and now add this step back to the completed steps data structure
                completedSteps.Enqueue(s);
            }
        }

        private void FreeTaskQueueStepDelegatesReferences(TaskQueueStep s) {
            // Removes referenced objects and avoid memleaks in cached closures
            s.Condition = EmptyUntilTaskPredicate;
            s.Action = Misc.EmptyAction;
        }

        /// <summary>
        /// Timeout &lt;= 0 disables the timeout. With Timeout 2, the step times out once
        /// RunningTime exceeds 2.
        /// </summary>
        private bool StepTimedOut(TaskQueueStep s) { return s.Timeout > 0 && s.RunningTime > s.Timeout; }

        private static TaskQueueStep NewStep(TaskQueueStep.StepTypes stepType) {
            // Only RunningTime and Paused are reset on reuse, so callers must set every field their
            // step type reads.
            var step = StepCacheSpecial[(int)stepType].Count > 0 ? StepCacheSpecial[(int)stepType].Pop() : new TaskQueueStep();
            step.RunningTime = 0;
            step.Paused = false;
            return step;
        }
        #endregion
    }
}
