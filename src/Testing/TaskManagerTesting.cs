/*
 * Makes a transform pulse in scale without end: each pass eases its scale from its current value
 * toward 5 or 1, and the next pass starts once the target is reached.
 */
using Assets.Scripts.System.Managers.TaskManager;
using Assets.Scripts.System.Managers;
using UnityEngine;

namespace Assets.Scripts.Testing
{
    /// <summary>
    /// testing the TaskManager's WaitUntil and Then, via a good loop.
    /// </summary>
    public sealed class TaskManagerTesting : MonoBehaviour
    {
        #region Instance Variables
        public Transform screen2;
        public Transform camerasParent;

        private Vector3 resizerInitialScale;
        private int resizerLoops = 0;
        private float resizeDelay = 0.1f;
        EaserEase resizeEasing = EaserEase.Linear;
        Vector3 resizerFinalScale = Vector3.one;
        #endregion

        private void Start()
        {
            DoStuff();
        }

        private void DoStuff()
        {
            resizerLoops++;
            resizerInitialScale = camerasParent.localScale;
            float ourScale = camerasParent.localScale.x;

            // A scale x from 1 up to below 5 grows toward 5; any other value, including 5, returns
            // to 1, so passes alternate.
            resizerFinalScale = (ourScale >= 1 && ourScale < 5) ? Vector3.one * 5 : Vector3.one;
            TaskManager.WaitUntil(delegate(float t)
            {
                // t divided by resizeDelay is the easing progress; returning true once the scale
                // matches the target ends the wait.
                camerasParent.localScale = Easer.EaseVector3(resizeEasing, resizerInitialScale, resizerFinalScale, t / resizeDelay); return camerasParent.localScale == resizerFinalScale;
            }).Then(delegate() { DoStuff(); });
        }
    }
}
