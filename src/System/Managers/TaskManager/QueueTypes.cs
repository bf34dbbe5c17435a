namespace Assets.Scripts.System.Managers.TaskManager {
    /// <summary>
    /// Disposable is the default: its finished steps are recycled. Reusable queues keep them so
    /// they can be restarted.
    /// </summary>
    public enum QueueTypes {
        Disposable,
        Reusable
    }

    /// <summary>
    /// A ConditionWait step ends when this returns true; runningTime is the step's time so far.
    /// </summary>
    public delegate bool UntilTaskPredicate(float runningTime);
}
