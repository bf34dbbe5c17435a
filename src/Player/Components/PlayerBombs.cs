/*
 * Keeps a per-player bomb count and its on-screen icons in step, and starts bombs through a shared
 * event. The bomb key calls Bomb, which stops unless a bomb is left and both a timed cooldown and
 * the running-bomb flag are clear. When it goes ahead, it raises OnPlayerBombBegin with a random
 * radius and hides one icon. OnPlayerBombEnd clears the running flag, and bomb powerups add a bomb
 * back. At game start an initial bomb fires at maximum radius, then the count and icons are reset
 * to initialBombs.
 */
#region

using System.Collections.Generic;
using Assets.Scripts.Player.Bases;
using Assets.Scripts.Player.Components.Bases;
using Assets.Scripts.Screens.Menus;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.EventHandlers;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.Managers.TaskManager;
using Assets.Scripts.System.SSUtils;
using JetBrains.Annotations;
using UnityEngine;
using KeyCode = Assets.Scripts.System.Constants.Enums.KeyCode;

#endregion

namespace Assets.Scripts.Player.Components
{
    [UsedImplicitly]
    public sealed class PlayerBombs : PlayerComponentBase
    {
        /// <summary>
        /// Shared by every PlayerBombs instance: the icons registered through RegisterBombObject,
        /// in registration order. totalBombObjects always equals its count and bounds every loop
        /// over it.
        /// </summary>
        private static readonly List<PlayerBomb> PlayerBombObjects = new List<PlayerBomb>();

        [Range(100, 1000), SerializeField] [UsedImplicitly]
        private float minBombRadius = 500;

        [Range(100, 1500), UsedImplicitly] [SerializeField]
        private float maxBombRadius = 800;

        [UsedImplicitly]
        [SerializeField]
        [Range(0.05f, 2)]
        private float bombCooldown = 0.05f;

        [Range(0, 8), SerializeField] [UsedImplicitly]
        private int initialBombs = 4;

        [UsedImplicitly]
        [Range(0, 8)]
        [SerializeField]
        private int maxBombs = 4;

        /// <summary>
        /// Set when a bomb starts and cleared only when OnPlayerBombEnd arrives, so a second bomb
        /// cannot begin while one is still running, however short bombCooldown is.
        /// </summary>
        private bool bombing;
        private int bombsLeft;
        private bool canGetBombs = true;
        private bool coolingDown;
        private KeyInputEventsHandler keyInputEventsHandler;

        /// <summary>
        /// One event object is reused for every raise, so BombRadius and InitialBomb keep whatever
        /// the last raise left in them.
        /// </summary>
        private OnPlayerBombBegin onPlayerBombBegin;
        private static int totalBombObjects;
        private int totalBombs;

        /// <summary>
        /// An icon that is already in the list is ignored, so registering it again neither
        /// duplicates it nor raises totalBombObjects.
        /// </summary>
        public static void RegisterBombObject(PlayerBomb bomb)
        {
            if (PlayerBombObjects.Contains(bomb)) return;
            PlayerBombObjects.Add(bomb);
            totalBombObjects++;
        }

        protected override StandardEventsTypesToListen StandardEventsToListen =>
            StandardEventsTypesToListen.GameStart;

        protected override void CreateEvents()
        {
            base.CreateEvents();
            onPlayerBombBegin = new OnPlayerBombBegin(this);
            keyInputEventsHandler = gameObject.AddComponent<KeyInputEventsHandler>();
            keyInputEventsHandler.Register(KeyCode.BombKey, KeyEvent.Down, KeyHoldTrigger.Once, Bomb);
        }

        protected override void HandleEventListeners(AddOrRemove addOrRemove)
        {
            base.HandleEventListeners(addOrRemove);
            EventsManager.Listener<OnPlayerCollectedPowerup>(addOrRemove, OnPlayerCollectedPowerup);
            EventsManager.Listener<OnPlayerBombEnd>(addOrRemove, OnPlayerBombEnd);
        }

        private void OnPlayerBombEnd(OnPlayerBombEnd e)
        {
            onPlayerBombBegin.InitialBomb = false;
            bombing = false;
        }

        /// <summary>
        /// InitialBomb runs before ResetBombs, so the opening blast never draws from the fresh
        /// count.
        /// </summary>
        protected override void OnGameStart()
        {
            base.OnGameStart();
            InitialBomb();
            ResetBombs();
        }

        /// <summary>
        /// Lowers the count, then hides the first icon in registration order whose BorderStars are
        /// active. If no icon is active, the count still drops.
        /// </summary>
        private void DisableABomb()
        {
            bombsLeft--;
            for (int i = 0; i < totalBombObjects; i++)
            {
                PlayerBomb bomb = PlayerBombObjects[i];
                if (!bomb.BorderStars.gameObject.activeInHierarchy) continue;
                bomb.DisableBomb();
                return;
            }
        }

        /// <summary>
        /// Mirror of DisableABomb: raises the count and shows the first icon whose BorderStars are
        /// inactive.
        /// </summary>
        private void EnableABomb()
        {
            bombsLeft++;
            for (int i = 0; i < totalBombObjects; i++)
            {
                PlayerBomb bomb = PlayerBombObjects[i];
                if (bomb.BorderStars.gameObject.activeInHierarchy) continue;
                bomb.EnableBomb();
                return;
            }
        }

        /// <summary>
        /// A bomb powerup adds one bomb only while below maxBombs and outside a 0.03 second
        /// lockout, so several pickups in that window add at most one. It also clears coolingDown
        /// so the new bomb can be used at once.
        /// </summary>
        private void OnPlayerCollectedPowerup(OnPlayerCollectedPowerup e)
        {
            if (e.PowerupType != PowerUpTypes.Bomb) return;
            if (bombsLeft >= maxBombs) return;
            if (!canGetBombs) return;
            EnableABomb();
            coolingDown = false;
            canGetBombs = false;
            TaskManager.WaitFor(0.03f).Then(CanGetBombs);
        }

        private void CanGetBombs() { canGetBombs = true; }

        /// <summary>
        /// Runs once per key-down. The radius is drawn between minBombRadius and maxBombRadius (500
        /// to 800 with the defaults). The event is raised before the count drops, and only the
        /// cooldown task clears coolingDown.
        /// </summary>
        private void Bomb()
        {
            if (bombsLeft <= 0 || coolingDown || bombing)
            {
                return;
            }

            coolingDown = true;
            bombing = true;
            TaskManager.WaitFor(bombCooldown).Then(CooledDown);

            onPlayerBombBegin.BombRadius = Random.Range(minBombRadius, maxBombRadius);
            MasterAudio.PlaySoundAndForget("OnPlayerBomb");
            EventsManager.Raise(onPlayerBombBegin);
            DisableABomb();
        }

        private void CooledDown()
        {
            coolingDown = false;
        }

        /// <summary>
        /// Fires at the full maxBombRadius with InitialBomb set, so listeners can tell it apart. It
        /// neither spends a bomb nor sets bombing.
        /// </summary>
        private void InitialBomb()
        {
            onPlayerBombBegin.BombRadius = maxBombRadius;
            onPlayerBombBegin.InitialBomb = true;
            EventsManager.Raise(onPlayerBombBegin);
            MasterAudio.PlaySoundAndForget("OnPlayerBomb");
        }

        /// <summary>
        /// The count is restored for every player, but only the player whose color matches the
        /// selection updates the shared icons. Each pass compares the active count (registered
        /// icons minus PlayerBomb.TotalDisabledBombs) with initialBombs: below it, the icon at i is
        /// enabled; above it, that icon is disabled; equal ends the loop.
        /// </summary>
        private void ResetBombs()
        {
            totalBombs = initialBombs;
            bombsLeft = totalBombs;

            if (Player.PlayerColorMarker.Playercolor != CharacterSelectionMenu.CurrentPlayerColor) return;

            for (int i = 0; i < totalBombObjects; i++)
            {
                if (totalBombObjects - PlayerBomb.TotalDisabledBombs < initialBombs)
                {
                    PlayerBombObjects[i].EnableBomb();
                    continue;
                }

                if (totalBombObjects - PlayerBomb.TotalDisabledBombs <= initialBombs) break;
                PlayerBombObjects[i].DisableBomb();
            }
        }
    }
}
