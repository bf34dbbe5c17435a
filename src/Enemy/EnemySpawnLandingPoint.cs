/*
 * Moves this spawn or landing marker 480 units up in local space whenever a title screen is
 * disabled. Disables of other screens are ignored. Each title disable adds another 480, so the
 * shift accumulates if the title screen is left more than once.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Managers;
using UnityEngine;
using EventsManager = Assets.Scripts.System.Managers.EventsManager;

namespace Assets.Scripts.Enemy
{
    public sealed class EnemySpawnLandingPoint : MonoBehaviourBase
    {
        #region EVENT HANDLING

        protected override void HandleEventListeners(AddOrRemove addOrRemove)
        {
            base.HandleEventListeners(addOrRemove);

            EventsManager.Listener<OnScreenDisable>(addOrRemove, OnTitleScreenDisable);
        }

        private void OnTitleScreenDisable(OnScreenDisable e)
        {
            if (e.Sender.ScreenType != ScreenType.Title)
            {
                return;
            }

            transform.localPosition += new Vector3(0, 480f);
        }

        #endregion
    }
}
