/*
 * Keeps the player's mood bits in Player.CurrentPlayerState in step with gameplay events and
 * announces each change by raising one shared PlayerOnMoodChange event. Low HP toggles Sad, boost
 * and bomb toggle Boost, an UltimateDye powerup sets UltimateHappy, and other powerups run a queue
 * that sets Happy and clears it after a cooldown. An enemy hit swaps Happy for Hit until a second
 * queue clears Hit. A _gameOver flag makes the gameplay handlers ignore their events from game
 * over until the next game start. Pause, game start and game over pause or resume the current
 * steps of both queues, so the cooldowns stop with the game.
 */
using JetBrains.Annotations;
using System;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Assets.Scripts.Player.Components
{
    public sealed class PlayerMood
        : Bases.PlayerComponentBase
    {
        #region Private Fields

        /// <summary>
        /// Created once in CreateEvents. The same instance is raised after every change to the mood
        /// bits, and also on resize, when no bit changes.
        /// </summary>
        System.Events.Player.PlayerOnMoodChange PlayerOnMoodChange;

        /// <summary>
        /// Set by OnGameOver and cleared only by OnGameStart. While it is set, every gameplay
        /// handler returns before touching state. OnRetry and screen reset leave it as it is.
        /// </summary>
        bool _gameOver;

        /// <summary>
        /// Seconds the Hit bit stays on after a hit. SetupHitFlagRemover passes this value into the
        /// queue during Awake, so edits made later do not reach the queue.
        /// </summary>
        [Range(0.1f, 2f)]
        [UsedImplicitly]
        [SerializeField] float hitCooldown = 0.2f;

        /// <summary>
        /// Seconds Happy stays on after a regular powerup. Like hitCooldown, its value is passed
        /// into the queue when the queue is built in Awake.
        /// </summary>
        [Range(0.1f, 2f)]
        [UsedImplicitly]
        [SerializeField] float happinessCoolDownAfterGettingPowerup = 0.5f;

        #endregion

        #region Non Serialized Private Fields

        /// <summary>
        /// Reusable queue that clears Hit. Its steps are attached in SetupHitFlagRemover, and it is
        /// restarted on each enemy hit.
        /// </summary>
        System.Managers.TaskManager.TaskQueue _hitFlatRemover
            = new System.Managers.TaskManager.TaskQueue(
                System.Managers.TaskManager.QueueTypes.Reusable);

        /// <summary>
        /// Reusable queue that sets Happy, waits, then clears it. Its steps are attached in
        /// SetupTemporaryHappyFlagRemover.
        /// </summary>
        System.Managers.TaskManager.TaskQueue
            _temporaryHappyFlagRemoverTask = new System.Managers.TaskManager.TaskQueue(
                System.Managers.TaskManager.QueueTypes.Reusable);

        #endregion

        //############################################################################################################
        // RUNTIME PROPERTIES PROPERTIES
        //############################################################################################################

        public System.Constants.Enums.PlayerStates PlayerState
        {
            get { return Player.CurrentPlayerState; }
        }

        protected override void MBBAwake()
        {
            base.MBBAwake();

            // SetupSaneDefaults must run before SetupHitFlagRemover, because the hit queue takes
            // hitCooldown's value when it is built.
            SetupSaneDefaults();
            SetupHitFlagRemover();
            SetupTemporaryHappyFlagRemover();
        }

        void SetupSaneDefaults()
        {
            // The test includes 0.1 itself, so an inspector value of exactly 0.1 is replaced by
            // 0.2, while 0.15 is kept.
            if (hitCooldown <= 0.1f)
            {
                if (DebugSwitches.LevelAllows(System.Constants.DebugLevel.Warning))
                    Debug.LogWarning("Invalid value set for hitCooldown: "
                        + hitCooldown + "\n It was changed to the default of 0.2f");

                hitCooldown = 0.2f;
            }
        }

        //############################################################################################################
        // BASE OVERRIDES
        //############################################################################################################

        #region Overrides

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get
            {
                return StandardEventsTypesToListen.GameStart
                     | StandardEventsTypesToListen.GameOver
                     | StandardEventsTypesToListen.PauseBegin
                     | StandardEventsTypesToListen.PauseEnd;
            }
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();
            // The event is constructed with this component as its argument and reused for every
            // raise below.
            PlayerOnMoodChange = new System.Events.Player.PlayerOnMoodChange(this);
        }

        protected override void HandleEventListeners(System.Constants.Enums.AddOrRemove addOrRemove)
        {
            // One method both subscribes and unsubscribes, depending on addOrRemove, so each
            // listener added here is removed through the same call.
            base.HandleEventListeners(addOrRemove);

            System.Managers.EventsManager.Listener<System.Events.Player.PlayerOnResize>(addOrRemove,
                PlayerOnResizeHandler);

            System.Managers.EventsManager.Listener<System.Events.Player.OnPlayerHitByEnemy>(addOrRemove,
                OnPlayerHitByEnemyHandler);

            System.Managers.EventsManager.Listener<System.Events.Player.OnPlayerCollectedPowerup>(addOrRemove,
                PlayerCollectedPowerupHandler);

            System.Managers.EventsManager.Listener<System.Events.Player.PlayerOnBoostBegin>(addOrRemove,
                PlayerOnBoostBeginHandler);

            System.Managers.EventsManager.Listener<System.Events.Player.PlayerOnBoostEnd>(addOrRemove,
                PlayerOnBoostEndHandler);

            System.Managers.EventsManager.Listener<System.Events.GameState.OnRetry>(addOrRemove, OnRetry);

            System.Managers.EventsManager.Listener<System.Events.Player.OnPlayerBombBegin>(addOrRemove,
               OnPlayerBombBeginHandler);

            System.Managers.EventsManager.Listener<System.Events.Player.OnPlayerBombEnd>(addOrRemove,
                OnPlayerBombEndHandler);

            System.Managers.EventsManager.Listener<System.Events.Player.OnPlayerLowHpBegin>(addOrRemove,
               OnPlayerLowHpBeginHandler);

            System.Managers.EventsManager.Listener<System.Events.Player.OnPlayerLowHpEnd>(addOrRemove,
                OnPlayerLowHpEndHandler);
        }

        void OnPlayerLowHpBeginHandler(System.Events.Player.OnPlayerLowHpBegin e)
        {
            if (_gameOver)
                return;

            // ORs in Sad and leaves the other bits alone. Only OnPlayerLowHpEnd or the full
            // assignment in OnGameOver clears it.
            Player.CurrentPlayerState |= System.Constants.Enums.PlayerStates.Sad;

            System.Managers.EventsManager.Raise(PlayerOnMoodChange);
        }

        void OnPlayerLowHpEndHandler(System.Events.Player.OnPlayerLowHpEnd e)
        {
            if (_gameOver)
                return;

            Player.CurrentPlayerState
                &= ~System.Constants.Enums.PlayerStates.Sad;

            System.Managers.EventsManager.Raise(PlayerOnMoodChange);
        }

        void OnRetry(System.Events.GameState.OnRetry e)
        {
            SetInitialFace();
        }

        void PlayerCollectedPowerupHandler(System.Events.Player.OnPlayerCollectedPowerup e)
        {
            if (_gameOver)
                return;

            // UltimateDye sets UltimateHappy, and no timer clears it; only SetInitialFace does, on
            // retry, reset or game start.
            if (e.PowerupType == Assets.Scripts.Player.Bases.PowerUpTypes.UltimateDye)
            {
                Player.CurrentPlayerState |= System.Constants.Enums.PlayerStates.UltimateHappy;

                System.Managers.EventsManager.Raise(PlayerOnMoodChange);
            }
            else
            {
                // Restarting replays the chain built in SetupTemporaryHappyFlagRemover: set Happy
                // and raise, wait happinessCoolDownAfterGettingPowerup seconds, then clear Happy
                // and raise.
                _temporaryHappyFlagRemoverTask.Restart();
            }
        }

        void PlayerOnBoostBeginHandler(System.Events.Player.PlayerOnBoostBegin e)
        {
            if (_gameOver)
                return;

            Player.CurrentPlayerState |= System.Constants.Enums.PlayerStates.Boost;

            System.Managers.EventsManager.Raise(PlayerOnMoodChange);
        }

        void PlayerOnBoostEndHandler(System.Events.Player.PlayerOnBoostEnd e)
        {
            if (_gameOver)
                return;

            Player.CurrentPlayerState
                &= ~System.Constants.Enums.PlayerStates.Boost;

            System.Managers.EventsManager.Raise(PlayerOnMoodChange);
        }

        void OnPlayerBombBeginHandler(System.Events.Player.OnPlayerBombBegin e)
        {
            if (_gameOver)
                return;

            // A bomb sets the same Boost bit as a boost, so the state alone cannot tell the two
            // apart. Whichever end event arrives first clears the bit.
            Player.CurrentPlayerState |= System.Constants.Enums.PlayerStates.Boost;

            System.Managers.EventsManager.Raise(PlayerOnMoodChange);
        }

        void OnPlayerBombEndHandler(System.Events.Player.OnPlayerBombEnd e)
        {
            if (_gameOver)
                return;

            Player.CurrentPlayerState
                &= ~System.Constants.Enums.PlayerStates.Boost;

            System.Managers.EventsManager.Raise(PlayerOnMoodChange);
        }

        void PlayerOnResizeHandler(System.Events.Player.PlayerOnResize e)
        {
            if (_gameOver)
                return;

            // No bit changes here; the event is raised with the state unchanged so listeners
            // re-read it after a resize.
            System.Managers.EventsManager.Raise(PlayerOnMoodChange);
        }

        void OnPlayerHitByEnemyHandler(System.Events.Player.OnPlayerHitByEnemy e)
        {
            if (_gameOver)
                return;

            // Hit replaces Happy. If a hit lands during the Happy window, Happy is lost at once,
            // and the pending removal step later clears an already clear bit and raises again.
            Player.CurrentPlayerState &= ~System.Constants.Enums.PlayerStates.Happy;
            Player.CurrentPlayerState |= System.Constants.Enums.PlayerStates.Hit;

            System.Managers.EventsManager.Raise(PlayerOnMoodChange);

            // Restarted after the event is raised, so each hit starts the hitCooldown wait that
            // ends in clearing Hit.
            _hitFlatRemover.Restart();
        }

        protected override void OnParentScreenPauseBegin()
        {
            base.OnParentScreenPauseBegin();

            // Only the current step of each queue is paused, so a wait already in progress resumes
            // in OnParentScreenPauseEnd.
            _hitFlatRemover.PauseCurrentStep();
            _temporaryHappyFlagRemoverTask.PauseCurrentStep();
        }

        protected override void OnParentScreenPauseEnd()
        {
            base.OnParentScreenPauseEnd();

            _hitFlatRemover.ResumeCurrentStep();
            _temporaryHappyFlagRemoverTask.ResumeCurrentStep();
        }

        protected override void OnParentScreenReset()
        {
            base.OnParentScreenReset();

            SetInitialFace();
        }

        /// <summary>
        /// Sad is not cleared here. Sad follows only the low-HP events.
        /// </summary>
        void SetInitialFace()
        {
            // Each bit is cleared on its own, so Sad and any bit not named here keep their values.
            // Clearing Dead lets a retried player leave the game-over face even while _gameOver is
            // still true.
            Player.CurrentPlayerState &= ~System.Constants.Enums.PlayerStates.Dead;
            Player.CurrentPlayerState &= ~System.Constants.Enums.PlayerStates.Happy;
            Player.CurrentPlayerState &= ~System.Constants.Enums.PlayerStates.UltimateHappy;
            Player.CurrentPlayerState &= ~System.Constants.Enums.PlayerStates.Boost;
            Player.CurrentPlayerState &= ~System.Constants.Enums.PlayerStates.Hit;

            System.Managers.EventsManager.Raise(PlayerOnMoodChange);
        }

        protected override void OnGameStart()
        {
            base.OnGameStart();

            _gameOver = false;

            // Resumes the steps that OnGameOver paused, so a Hit or Happy removal still pending at
            // game over runs after the new start.
            _hitFlatRemover.ResumeCurrentStep();
            _temporaryHappyFlagRemoverTask.ResumeCurrentStep();

            SetInitialFace();
        }

        protected override void OnGameOver()
        {
            base.OnGameOver();

            // Set first, so any handler that runs from here on ignores its event.
            _gameOver = true;

            _hitFlatRemover.PauseCurrentStep();
            _temporaryHappyFlagRemoverTask.PauseCurrentStep();

            // The whole state is replaced rather than OR-ed, so every other mood flag is dropped.
            Player.CurrentPlayerState = System.Constants.Enums.PlayerStates.Dead;
            
            System.Managers.EventsManager.Raise(PlayerOnMoodChange);
        }

        #endregion

        //############################################################################################################
        // HIT FLAGS LOGIC 
        //############################################################################################################

        #region Hit Flag Logic

        void SetupHitFlagRemover()
        {
            // WaitFor receives the existing reusable queue, and its result is stored back, so the
            // field holds that queue with its wait-then-clear steps.
            _hitFlatRemover = System.Managers.TaskManager.TaskManager
                .WaitFor(hitCooldown, _hitFlatRemover)
                .Then(() =>
                {
                    Player.CurrentPlayerState &= ~System.Constants.Enums.PlayerStates.Hit;
                    System.Managers.EventsManager.Raise(PlayerOnMoodChange);
                });
        }

        #endregion

        //############################################################################################################
        // HAPPY FLAG LOGIC 
        //############################################################################################################

        #region Happy Flag Logic

        void SetupTemporaryHappyFlagRemover()
        {
            // Run sets Happy as soon as the queue starts, then ThenWaitFor holds it for the
            // cooldown before the clear step. The queue is registered with AddQueue only after all
            // its steps are attached.
            _temporaryHappyFlagRemoverTask = _temporaryHappyFlagRemoverTask
                .Run(() =>
                {
                    Player.CurrentPlayerState |= System.Constants.Enums.PlayerStates.Happy;

                    System.Managers.EventsManager.Raise(PlayerOnMoodChange);
                })
                .ThenWaitFor(happinessCoolDownAfterGettingPowerup)
                .Then(() =>
                {
                    Player.CurrentPlayerState &= ~System.Constants.Enums.PlayerStates.Happy;

                    System.Managers.EventsManager.Raise(PlayerOnMoodChange);
                });

            System.Managers.TaskManager.TaskManager.AddQueue(_temporaryHappyFlagRemoverTask);
        }

        #endregion
    }
}
