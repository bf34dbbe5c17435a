/*
 * Tracks the player's hit points and shows them as the background color. Every write to CurrentHp
 * recolors the background and raises either a low-hp begin or a low-hp end event. Reaching zero
 * raises game over and opens the pause screen. Enemy hits lower hp, dye powerups raise it, and
 * both start and game start restore initialHp.
 */
#region

using Assets.Scripts.Player.Bases;
using Assets.Scripts.Player.Components.Bases;
using Assets.Scripts.Screens.Menus;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers;
using JetBrains.Annotations;
using UnityEngine;

#endregion

namespace Assets.Scripts.Player
{
    public sealed class PlayerHealth : PlayerComponentBase
    {
        [Range(1, 4)] [SerializeField] [UsedImplicitly]
        private int initialHp = 1;

        [SerializeField] [UsedImplicitly] private bool immortal;
        [Range(1, 5)] [SerializeField] [UsedImplicitly] private int maxHp = 5;
        [SerializeField] [UsedImplicitly] private Color[] colors;
        private PlayerBackground background;
        private int currentHp;

        private OnGameOver onGameOver;
        private OnPlayerLowHpBegin onPlayerLowHpBegin;
        private OnPlayerLowHpEnd onPlayerLowHpEnd;

        private OnRainbowTimeEnd onRainbowTimeEnd;

        /// <summary>
        /// The background is looked up once, among the children of this object's grandparent, and
        /// cached. The first use therefore needs that parent chain to exist.
        /// </summary>
        private PlayerBackground Background =>
            background.IsNull() ? background = transform.parent.parent.GetComponentInChildren<PlayerBackground>() : background;

        /// <summary>
        /// The setter's side effects run on every assignment, even when the value does not change.
        /// So a low-hp begin or end event is raised each time, and any write of zero or less raises
        /// game over again.
        /// </summary>
        private int CurrentHp
        {
            get => currentHp;
            set
            {
                currentHp = value;
                SetBackgroundColor(currentHp);
                if (LowHp) EventsManager.Raise(onPlayerLowHpBegin);
                else EventsManager.Raise(onPlayerLowHpEnd);

                if (currentHp <= 0)
                {
                    EventsManager.Raise(onGameOver);
                    MM.ScreensManager.GoToScreen(ScreenType.Pause);
                }
            }
        }

        public Color CurrentColor => GetBackgroundColor();

        /// <summary>
        /// Two hit points count as not low, while one, zero and below count as low.
        /// </summary>
        private bool LowHp => CurrentHp <= 1;

        protected override void MBBStart()
        {
            base.MBBStart();
            CurrentHp = initialHp;
        }

        private void SetBackgroundColor(int index)
        {
            if (CharacterSelectionMenu.CurrentPlayerColor != Player.PlayerColorMarker.Playercolor) return;
            // Hit points pick the color at index hp minus one, clamped to the array. With five
            // colors, hp 3 uses colors[2], hp 0 or less uses colors[0], and hp 9 uses colors[4].
            // The colors array must not be empty.
            Player.CurrentColor = colors[Mathf.Clamp(index - 1, 0, colors.Length - 1)];
            Background.Sprite.color = Player.CurrentColor;
        }

        private Color GetBackgroundColor() { return Background.Sprite.color; }

        /// <summary>
        /// Healing stops one short of maxHp. With maxHp 5, hp 3 heals to 4, and hp 4 stays at 4.
        /// </summary>
        private void Heal()
        {
            if (CurrentHp >= maxHp - 1) return;
            CurrentHp++;
        }

        /// <summary>
        /// The only path to the full maxHp, bypassing the cap in Heal.
        /// </summary>
        private void UltimateDyeHeal() { CurrentHp = maxHp; }

        /// <summary>
        /// Immortal players and players already at zero take no damage, so no further game over is
        /// raised. Any other hit first ends rainbow time, then lowers hp.
        /// </summary>
        private void Damage()
        {
            if (immortal || CurrentHp <= 0) return;
            EventsManager.Raise(onRainbowTimeEnd);
            CurrentHp--;
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();
            onGameOver = new OnGameOver();
            onPlayerLowHpBegin = new OnPlayerLowHpBegin();
            onPlayerLowHpEnd = new OnPlayerLowHpEnd();
            onRainbowTimeEnd = new OnRainbowTimeEnd();
        }

        protected override StandardEventsTypesToListen StandardEventsToListen =>
            StandardEventsTypesToListen.GameStart | StandardEventsTypesToListen.GameOver;

        protected override void HandleEventListeners(AddOrRemove addOrRemove)
        {
            base.HandleEventListeners(addOrRemove);
            EventsManager.Listener<OnPlayerCollectedPowerup>(addOrRemove, OnPlayerCollectedPowerup);
            EventsManager.Listener<OnPlayerHitByEnemy>(addOrRemove, PlayerOnHit);
        }

        private void OnPlayerCollectedPowerup(OnPlayerCollectedPowerup e)
        {
            switch (e.PowerupType)
            {
                case PowerUpTypes.HealingDye:
                    Heal();
                    break;
                case PowerUpTypes.UltimateDye:
                    UltimateDyeHeal();
                    break;
            }
        }

        private void PlayerOnHit(OnPlayerHitByEnemy e) { Damage(); }

        protected override void OnGameStart()
        {
            base.OnGameStart();
            CurrentHp = initialHp;
        }
    }
}
