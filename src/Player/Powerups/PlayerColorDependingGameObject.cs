/*
 * Shows this object only while its colour equals CharacterSelectionMenu.CurrentPlayerColor; the
 * colour is read once in Awake from the required PlayerColorMarker. The check runs every frame in
 * Update and again on each OnPlayerChange event. The subscription lasts from Awake until destroy,
 * rather than following enable and disable.
 */
namespace Assets.Scripts.Player.Powerups
{
	using global::System;
	using global::System.Diagnostics.CodeAnalysis;
	using Assets.Scripts.System.Bases;
	using Assets.Scripts.System.Constants.Enums;
    using JetBrains.Annotations;
    using Assets.Scripts.System.Events.Player;
	using UnityEngine;

    [RequireComponent(typeof(PlayerColorMarker))]
    public class PlayerColorDependingGameObject : MonoBehaviourBase
    {
        public PlayerColor Color { get; private set; }

        [SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")]
        protected override void MBBAwake()
        {
            base.MBBAwake();

            Color = GetComponent<PlayerColorMarker>().Playercolor;

            // Added in Awake and removed only on destroy, so the handler stays subscribed while the
            // object is hidden.
            Assets.Scripts.System.Managers.EventsManager.Listener<OnPlayerChange>(
                    AddOrRemove.Add, OnPlayerChange);
        }

        protected override void OnMBBDestroy()
        {
            base.OnMBBDestroy();
            Assets.Scripts.System.Managers.EventsManager.Listener<OnPlayerChange>(
                    AddOrRemove.Remove, OnPlayerChange);
        }

        /// <summary>
        /// Unity stops calling Update once the object is inactive, so this can only hide it;
        /// showing it again relies on the OnPlayerChange handler.
        /// </summary>
        private void Update()
        {
            gameObject.SetActive(
                    Color ==
                    Assets.Scripts.Screens.Menus.CharacterSelectionMenu.CurrentPlayerColor);
        }

        [SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")]
        private void OnPlayerChange(OnPlayerChange e)
        {
            gameObject.SetActive(
                    Color ==
                    Assets.Scripts.Screens.Menus.CharacterSelectionMenu.CurrentPlayerColor);
        }
    }
}
