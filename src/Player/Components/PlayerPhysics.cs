/*
 * Decides when an enemy hit counts against the player and manages a temporary immortality flag
 * that boosts, bombs and screen changes turn on. A harmful hit on a mortal player restarts a short
 * reusable task queue. When that queue elapses and the player is still mortal, the player becomes
 * immortal, the immortality-removal queue restarts, and OnPlayerHitByEnemy is raised with the
 * current health color. Bomb begin pauses the current step of both queues and boost begin pauses
 * the removal queue; each forces immortality, and removal is only restarted once neither a bomb
 * nor a boost is active. Trigger contacts with objects tagged EnvironmentLimits raise boundary
 * enter and exit events.
 */
namespace Assets.Scripts.Player.Components
{
    using UnityEngine;
    using JetBrains.Annotations;
    using Bases;
    using Assets.Scripts.System.Constants.Enums;
    using Assets.Scripts.System.Events;
    using Assets.Scripts.System.Events.Player;
    using Assets.Scripts.System.Managers;
    using Assets.Scripts.System.Managers.TaskManager;

    public class PlayerPhysics : PlayerComponentBase
    {
        /// <summary>
        /// How long the player stays immortal after the removal queue restarts; the value is passed
        /// to the queue once in MBBAwake, so later changes to this field do not alter it.
        /// </summary>
        [UsedImplicitly, SerializeField, Range(0.05f, 2f)] private float temporaryImmortalityDuration = 0.1f;
        /// <summary>
        /// Delay between a harmful hit and the hit being applied; a bomb started within it turns
        /// immortality on, and the hit is then dropped. It is also read only once, in MBBAwake.
        /// </summary>
        [SerializeField, Range(0.01f, 1f), UsedImplicitly] private float timeToBombAfterBeingHit = 0.08f;

        private PlayerHealth playerHealth;
        private TaskQueue temporaryImmortalityRemover;
        private TaskQueue timeWindowToBombAfterBeingHit;

        /// <summary>
        /// Shared by the hit handler and both queue callbacks; only PlayerImmortality writes it,
        /// and it raises the matching begin or end event each time.
        /// </summary>
        private bool playerIsImmortal;

        /// <summary>
        /// All five events are created once in CreateEvents and reused, with their fields
        /// overwritten before each raise.
        /// </summary>
        private OnPlayerHitByEnemy onPlayerHitByEnemy;
        private OnPlayerBecameImmortalBegin onPlayerBecameImmortalBegin;
        private OnPlayerBecameImmortalEnd onPlayerBecameImmortalEnd;
        private PlayerOnEnterHorizontalBoundaries playerOnEnterHorizontalBoundaries;
        private PlayerOnExitHorizontalBoundaries playerOnExitHorizontalBoundaries;

        private ScreenType previousScreen;

        /// <summary>
        /// Last collider entered or exited, set on every trigger contact whatever its tag.
        /// </summary>
        public Collider ColliderThatPlayerCollidedWith { get; private set; }

        /// <summary>
        /// Whether the latest bomb was an initial bomb; only the hit-sound test reads it.
        /// </summary>
        private bool initialBomb;
        /// <summary>
        /// These flags let each end handler leave immortality on while the other effect is still
        /// active.
        /// </summary>
        private bool bombing;
        private bool boosting;

        #region overrides

        protected override void MBBAwake() 
        {
            base.MBBAwake();

            // Fetched here because the hit callback reads its current color.
            playerHealth = GetComponent<PlayerHealth>();

            // Both queues are built and registered with TaskManager once; later code only restarts
            // them or pauses their current step.
            SetupTemporaryImmortalityRemover();
            SetupTimeWindowToBombAfterBeingHit();
        }

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            // Only screen changes come from the base; the boost, bomb and enemy-hit listeners are
            // managed in HandleEventListeners.
            get { return StandardEventsTypesToListen.ScreenChange; }
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();

            onPlayerHitByEnemy = new OnPlayerHitByEnemy(this);
            onPlayerBecameImmortalBegin = new OnPlayerBecameImmortalBegin();
            onPlayerBecameImmortalEnd = new OnPlayerBecameImmortalEnd();
            playerOnEnterHorizontalBoundaries = new PlayerOnEnterHorizontalBoundaries(this);
            playerOnExitHorizontalBoundaries = new PlayerOnExitHorizontalBoundaries(this);
        }

        protected override void HandleEventListeners(AddOrRemove addOrRemove)
        {
            base.HandleEventListeners(addOrRemove);
            
            // The same calls add or remove all five listeners, depending on addOrRemove.
            EventsManager.Listener<PlayerOnBoostBegin>(addOrRemove, PlayerOnBoostBeginHandler);
            EventsManager.Listener<PlayerOnBoostEnd>(addOrRemove, PlayerOnBoostEndHandler);
            EventsManager.Listener<OnPlayerBombBegin>(addOrRemove, OnPlayerBombBegin);
            EventsManager.Listener<OnPlayerBombEnd>(addOrRemove, OnPlayerBombEnd);
            EventsManager.Listener<OnEnemyHitPlayer>(addOrRemove, OnEnemyHitPlayer);
        }

        protected override void OnScreenChangeHandler(OnScreenChange e)
        {
            base.OnScreenChangeHandler(e);

            // Moving to any screen other than the play area or pause records the screen being left
            // and makes the player immortal. Nothing here turns immortality off; that waits for
            // the removal queue to be restarted.
            bool isPauseOrPlayArea = e.CurrentScreen.ScreenType == ScreenType.PlayArea ||
                                     e.CurrentScreen.ScreenType == ScreenType.Pause;

            if (!isPauseOrPlayArea)
            {
                previousScreen = e.PreviousScreen.ScreenType;
                PlayerImmortality(AddOrRemove.Add);
            }
        }

        #endregion

        private void OnEnemyHitPlayer(OnEnemyHitPlayer e)
        {
            // && binds tighter than ||, so the sound plays during any bomb, or during an initial
            // bomb off the current screen; the second branch plays it for a mortal player on the
            // current screen.
            if (!IsChildOfTheCurrentScreen() && initialBomb || bombing)
            {
                MasterAudio.PlaySoundAndForget("OnPlayerHitByEnemy");
            }
            else if (IsChildOfTheCurrentScreen() && !playerIsImmortal)
            {
                MasterAudio.PlaySoundAndForget("OnPlayerHitByEnemy");
            }

            // Immortal players and harmless hits stop here; any other hit is applied only when the
            // window queue elapses.
            if (playerIsImmortal || e.Harmless) return;
            timeWindowToBombAfterBeingHit.Restart();
        }

        private void OnPlayerBombBegin(OnPlayerBombBegin e)
        {
            // Bomb start pauses both the pending removal and any pending hit, then forces
            // immortality on.
            initialBomb = e.InitialBomb;
            bombing = true;
            temporaryImmortalityRemover.PauseCurrentStep();
            timeWindowToBombAfterBeingHit.PauseCurrentStep();
            PlayerImmortality(AddOrRemove.Add);
        }

        private void OnPlayerBombEnd(OnPlayerBombEnd e)
        {
            bombing = false;

            // While a boost is still running, immortality stays on; PlayerOnBoostEndHandler
            // restarts the removal when the boost ends.
            if (boosting) return;
            temporaryImmortalityRemover.Restart();
        }

        private void PlayerOnBoostBeginHandler(PlayerOnBoostBegin e)
        {
            boosting = true;
            PlayerImmortality(AddOrRemove.Add);
            temporaryImmortalityRemover.PauseCurrentStep();
        }

        private void PlayerOnBoostEndHandler(PlayerOnBoostEnd e)
        {
            boosting = false;

            // Mirror of the bomb-end case: a running bomb keeps immortality on until
            // OnPlayerBombEnd restarts the removal.
            if (bombing) return;
            temporaryImmortalityRemover.Restart();
        }

        private void OnTriggerEnter(Collider col)
        {
            ColliderThatPlayerCollidedWith = col;
            
            if (col.CompareTag("EnvironmentLimits"))
            {
                // Collider names other than LeftLimit and RightLimit keep whatever position the
                // reused event last carried, and the enter event is still raised.
                if (col.name == "LeftLimit")
                {
                    playerOnEnterHorizontalBoundaries.HorizontalBoundaryPosition = HorizontalPosition.Left;
                    
                }
                else if (col.name == "RightLimit")
                {
                    playerOnEnterHorizontalBoundaries.HorizontalBoundaryPosition = HorizontalPosition.Right;
                }
                
                EventsManager.Raise(playerOnEnterHorizontalBoundaries);
            }
        }

        private void OnTriggerExit(Collider col)
        {
            ColliderThatPlayerCollidedWith = col;
            
            if (col.CompareTag("EnvironmentLimits"))
            {
                // The exit event carries no position, only that a limit was left.
                EventsManager.Raise(playerOnExitHorizontalBoundaries);
            }
        }

        private void PlayerImmortality(AddOrRemove addOrRemove)
        {
            // Begin or end is raised even when the flag already holds that value, so listeners can
            // receive repeated begin events.
            switch (addOrRemove)
            {
                case AddOrRemove.Add:
                    playerIsImmortal = true;
                    EventsManager.Raise(onPlayerBecameImmortalBegin);
                    break;
                case AddOrRemove.Remove:
                    playerIsImmortal = false;
                    EventsManager.Raise(onPlayerBecameImmortalEnd);
                    break;
            }
        }

        private void SetupTemporaryImmortalityRemover()
        {
            temporaryImmortalityRemover = new TaskQueue(QueueTypes.Reusable);
            // The chain's result replaces the field, and that is the queue that gets registered
            // and later restarted; it waits temporaryImmortalityDuration, then clears immortality.
            temporaryImmortalityRemover = temporaryImmortalityRemover.WaitFor(temporaryImmortalityDuration).Then(() =>
            {
                PlayerImmortality(AddOrRemove.Remove);
            });

            TaskManager.AddQueue(temporaryImmortalityRemover);
        }

        private void SetupTimeWindowToBombAfterBeingHit()
        {
            timeWindowToBombAfterBeingHit = new TaskQueue(QueueTypes.Reusable);
            timeWindowToBombAfterBeingHit = timeWindowToBombAfterBeingHit.WaitFor(timeToBombAfterBeingHit).Then(() =>
            {
                // A bomb, boost or screen change that turned immortality on during the window
                // drops the hit here.
                if (playerIsImmortal) return;

                // Example with the defaults: a hit at 0 s is applied at 0.08 s, and immortality
                // then lasts until about 0.18 s, when the removal queue's 0.1 s wait ends.
                PlayerImmortality(AddOrRemove.Add);
                temporaryImmortalityRemover.Restart();
                onPlayerHitByEnemy.CurrentPlayerColor = playerHealth.CurrentColor;
                EventsManager.Raise(onPlayerHitByEnemy);
            });

            TaskManager.AddQueue(timeWindowToBombAfterBeingHit);
        }
    }
}
