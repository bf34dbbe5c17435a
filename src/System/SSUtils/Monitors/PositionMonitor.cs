using UnityEngine;

namespace Assets.Scripts.System.SSUtils.Monitors
{
    /// <summary>
    /// Monitors the changes on Position per axis, which can be defined on run time AND
    /// is responsible to keep track of the location vector of the transform LAST change in axis
    /// it's being monitored
    /// </summary>
    public sealed class PositionMonitor : TransformMonitorBase
    {
        public PositionMonitor(Transform transformToMonitor) : base(transformToMonitor) {}

        /// <summary>
        /// This is the value captured at construction or at the last query, not at the last actual
        /// change.
        /// </summary>
        public Vector3 PreviousPosition { get { return PreviousValue; } }

        protected override Vector3 GetMonitoredFieldCurrentValue()
        {
            // This is the world-space position, so moving a parent also counts as a change.
            return MonitoredTransform.position;
        }
    }
}
