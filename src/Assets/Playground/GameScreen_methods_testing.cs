/*
 * When the parent screen activates on a screen change, logs the current screen and whether this
 * object's transform is under it.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Managers;
using UnityEngine;

namespace Assets.Playground
{
    public class GameScreen_methods_testing : MonoBehaviourBase
    {
        /// <summary>
        /// Limits the base class's event listening to screen changes.
        /// </summary>
        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get
            {
                return StandardEventsTypesToListen.ScreenChange;
            }
        }

        protected override void OnParentScreenActivates()
        {
            // Runs the base handling before the log.
            base.OnParentScreenActivates();
            Debug.Log("screen: " + ScreensManager.CurrentScreen + ". Am I a child? " + ScreensManager.CurrentScreen.IsParentOfThisObject(transform));
        }
    }
}
