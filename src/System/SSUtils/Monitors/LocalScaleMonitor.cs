using UnityEngine;

namespace Assets.Scripts.System.SSUtils.Monitors
{
    /// <summary>
    /// Monitors the changes on LocalScale per axis, which can be defined on run time AND
    /// is responsible to keep track of the location vector of the transform LAST change in axis
    /// it's being monitored
    /// </summary>
    public sealed class LocalScaleMonitor : TransformMonitorBase
    {
        public LocalScaleMonitor(Transform transformToMonitor) : base(transformToMonitor)
        {}

        /// <summary>
        /// This is the value captured at construction or at the last query, not at the last actual
        /// change.
        /// </summary>
        public Vector3 PreviousLocalScale { get { return PreviousValue; } }

        protected override Vector3 GetMonitoredFieldCurrentValue()
        {
            return MonitoredTransform.localScale;
        }
    }
}
