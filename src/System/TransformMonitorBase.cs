using UnityEngine;

namespace Assets.Scripts.System
{
    /// <summary>
    /// responsible for being the superclass for monitor any Vector3 field change
    /// the axis being monitored can be selected before each query
    /// </summary>
    public abstract class TransformMonitorBase
    {
        /// <summary>
        /// each derived class is responsible for saving a reference to the variable it monitors
        /// </summary>
        protected TransformMonitorBase(Transform transformToMonitor)
        {
            // MonitoredTransform must be assigned before Setup runs, because Setup calls the
            // derived override, which reads it.
            MonitoredTransform = transformToMonitor;
            SelectedAxis = new[] {false, false, false};
            // This calls an abstract method from the base constructor, so the override runs before
            // any derived constructor body.
            Setup();
        }
        protected Transform MonitoredTransform { get; private set; }
        protected Vector3 PreviousValue { get; private set; }
        protected bool[] SelectedAxis { get; private set; }

        //returns the current value of the field this monitor is checking for changes
        protected abstract Vector3 GetMonitoredFieldCurrentValue();

        private void Setup()
        {
            PreviousValue = GetMonitoredFieldCurrentValue();
        }

        /// <summary>
        /// Selectors chain, for example monitor.X().Z(). The selection lasts for a single query
        /// only.
        /// </summary>
        public TransformMonitorBase X() { SelectedAxis[ 0 ] = true; return this; }
        public TransformMonitorBase Y() { SelectedAxis[ 1 ] = true; return this; }
        public TransformMonitorBase Z() { SelectedAxis[ 2 ] = true; return this; }
        /// <summary>
        /// check for a change in the selected components of the Transform Position changes since the last fixed frame update
        /// if the axis switches are all off, everything is checked
        /// </summary>
        public bool HasChangedSinceLastQuery()
        {
            //if no value is selected to track changes. meaning no axis is set and we want to check for any changes
            if(!SelectedAxis[0] && !SelectedAxis[1] && !SelectedAxis[2])
            { SelectedAxis[0] = SelectedAxis[1] = SelectedAxis[2] = true; }

            return DoesAnyOfTheSelectedComponentsDiffers();
        }

        private bool DoesAnyOfTheSelectedComponentsDiffers()
        {
            Vector3 currentValue = GetMonitoredFieldCurrentValue();
            bool changed = false;
            for (int i = 0; i < SelectedAxis.Length; i++)
            {
                if (!SelectedAxis[i])
                {
                    continue;
                }
                // Mathf.Approximately keeps float noise from counting as a change.
                if (Mathf.Approximately(PreviousValue[i], currentValue[i]))
                {
                    continue;
                }
                changed = true;
            }
            // The baseline and the selection reset on every query, whether or not a change was
            // found. A change is reported once, and the next query starts with no axis selected,
            // which means all axes.
            UpdateFields();
            return changed;
        }
        private void UpdateFields()
        {
            PreviousValue = GetMonitoredFieldCurrentValue();
            ResetTrackingAxis();
        }
        private void ResetTrackingAxis()
        {
            SelectedAxis[0] = SelectedAxis[1] = SelectedAxis[2] = false;
        }
    }
}
