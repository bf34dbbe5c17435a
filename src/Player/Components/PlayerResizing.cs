/*
 * Scales the player horizontally among quarter, half and full widths in response to the shrink
 * key, shrinker power-ups, mana changes, pauses and game starts or resets. Every resize goes
 * through ResizeTo, which refuses sizes below the expanded size while mana is empty. ResizeTo then
 * hands the target scale to the nested Scaler and records the new size on Player. The Scaler eases
 * the transform's local scale on a reusable task queue. SizeWhenShrunk is shared state: the key
 * shrinks to it, and a shrinker pill lowers it for the pill's duration and then raises it again.
 * Update raises the resize event whenever the player's local scale monitor reports a change, so
 * listeners follow the scale through each easing step.
 */
using System;
using Assets.Scripts.Player.Components.Bases;
using Assets.Scripts.Screens.Menus;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.EventHandlers;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player.Components
{
    public sealed class PlayerResizing : PlayerComponentBase
    {
        /// <summary>
        /// Passed to the Scaler as its easing delay, which divides the queue's t to give easing
        /// progress, so larger values give slower resizes.
        /// </summary>
        [UsedImplicitly, SerializeField, Range( 0.01f, 1 )] private float resizeDelay;
        [UsedImplicitly, SerializeField] private EaserEase resizeEasing;
        /// <summary>
        /// Upper bound on the accumulated pill duration; stacked pills are clamped to it.
        /// </summary>
        [SerializeField, UsedImplicitly] private float maxPowerupDuration = 7;
        /// <summary>
        /// Target of the shrink key. A pill lowers it to Quarter and later sets it back to Half,
        /// and game start and screen reset also set it to Half.
        /// </summary>
        [UsedImplicitly, SerializeField] private PlayerSizes sizeWhenShrunk;

        private Scaler scaler;
        /// <summary>
        /// Starts true and is updated on every mana change; ResizeTo reads it to block shrinking
        /// when mana is empty.
        /// </summary>
        private bool playerHasMana = true;
        /// <summary>
        /// Guards against repeated key-down or key-up handling, and decides which sizes the pill
        /// steps pick.
        /// </summary>
        private bool shrinkKeyIsDown;
        private TaskQueue temporaryShrinkTaskQueue;
        /// <summary>
        /// Accumulated across pills and read by the pill's wait step while it runs; it is cleared
        /// only when a pill's end step runs.
        /// </summary>
        private float currentPowerUpDuration;
        private PlayerOnResize playerOnResize;
        private KeyInputEventsHandler keyInputEventsHandler;

        /// <summary>
        /// One step above the shrunk size by enum integer value, clamped to 0..2. A shrunk value of
        /// 1 gives 2, and a shrunk value of 2 stays at 2, so shrinking is then impossible.
        /// </summary>
        private PlayerSizes SizeWhenExpanded { get { return (PlayerSizes)Mathf.Clamp( (int)SizeWhenShrunk + 1, 0, 2 ); } }
        public PlayerSizes SizeWhenShrunk { get { return sizeWhenShrunk; } private set { sizeWhenShrunk = value; } }
        /// <summary>
        /// True while the current size's integer value is below the expanded size.
        /// </summary>
        public bool IsShrunk { get { return (int)Player.CurrentPlayerSize < (int)SizeWhenExpanded; } }
        /// <summary>
        /// Shrinking only has a distinct target while the shrunk value is below 2, the clamp
        /// ceiling of SizeWhenExpanded.
        /// </summary>
        public bool CanShrink { get { return (int)SizeWhenShrunk < 2; } }

        #region Initialize

        protected override void MBBAwake()
        {
            base.MBBAwake();
            // Added here and removed in OnMBBDestroy, so this listener spans the component's whole
            // lifetime.
            EventsManager.Listener<OnPlayerChange>( AddOrRemove.Add, OnPlayerChange );
        }

        protected override void OnMBBDestroy()
        {
            base.OnMBBDestroy();
            EventsManager.Listener<OnPlayerChange>( AddOrRemove.Remove, OnPlayerChange );
        }

        protected override void MBBStart()
        {
            base.MBBStart();

            // The scaler is created here, and every ResizeTo call reaches it, so this must run
            // before any resize.
            scaler = new Scaler( transform );
            ResizeTo( SizeWhenExpanded );
        }

        private void Update()
        {
            // The monitor reports only changes since its last query, so the event fires once per
            // frame in which the scale moved, reusing one event instance.
            if( Player.PlayerLocalScaleMonitor.HasChangedSinceLastQuery() )
                EventsManager.Raise( playerOnResize );
        }

        private void ResizeTo( PlayerSizes size )
        {
            // Without mana, only the expanded size or a larger one is allowed, so the player can
            // always grow back but can never shrink.
            if( !PlayerCanResizeToThisSize( size ) )
                return;

            // Stays at one when the size matches no case below.
            Vector3 finalScale = Vector3.one;

            switch( size )
            {
                case PlayerSizes.Quarter: 
                    finalScale = new Vector3( 0.25f, 1, 1 );
                    break;
                
                case PlayerSizes.Half: 
                    finalScale = new Vector3( 0.5f, 1, 1 );
                    break;

                case PlayerSizes.Full: 
                    finalScale = Vector3.one;
                    break;
            }

            scaler.Rescale( finalScale, resizeDelay, resizeEasing );
            // The size is recorded right after the rescale starts, not when easing finishes.
            Player.CurrentPlayerSize = size;
        }

        private bool PlayerCanResizeToThisSize( PlayerSizes size )
        {
            // Expanding is allowed with no mana so that running out can still force the player
            // back out, and a pill's end or a reset can still restore Full.
            return playerHasMana || size >= SizeWhenExpanded;
        }

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get { return StandardEventsTypesToListen.GameStart | StandardEventsTypesToListen.GameOver | StandardEventsTypesToListen.PauseBegin | StandardEventsTypesToListen.PauseEnd | StandardEventsTypesToListen.ScreenReset; }
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();
            playerOnResize = new PlayerOnResize( this );
            // The key handler is added as a component at runtime and fires these callbacks once
            // per press and once per release.
            keyInputEventsHandler = gameObject.AddComponent<KeyInputEventsHandler>();
            keyInputEventsHandler.Register( KeyCode.ShrinkKey, KeyEvent.Down, KeyHoldTrigger.Once, OnShrinkKeyDown );
            keyInputEventsHandler.Register( KeyCode.ShrinkKey, KeyEvent.Up, KeyHoldTrigger.Once, OnShrinkKeyUp );
        }

        protected override void HandleEventListeners( AddOrRemove addOrRemove )
        {
            base.HandleEventListeners( addOrRemove );
            EventsManager.Listener<OnPlayerCollectedPowerup>( addOrRemove, OnPlayerCollectedPowerUpHandler );
            EventsManager.Listener<OnPlayerManaChange>( addOrRemove, OnPlayerManaChange );
        }

        #endregion

        #region Handlers

        private void OnPlayerChange( OnPlayerChange e )
        {
            // Only the player whose color matches the menu's selected color announces its size, so
            // listeners measure the active player.
            if( Player.PlayerColorMarker.Playercolor == CharacterSelectionMenu.CurrentPlayerColor )
                EventsManager.Raise( playerOnResize );
        }

        private void OnPlayerManaChange( OnPlayerManaChange e )
        {
            playerHasMana = e.ManaPercentageRemaining > 0;
            // Running out forces the player back to its expanded size, which ResizeTo allows with
            // no mana.
            if( !playerHasMana )
                ResizeTo( SizeWhenExpanded );
        }

        private void OnPlayerCollectedPowerUpHandler( OnPlayerCollectedPowerup e )
        {
            if( e.PowerupType == Assets.Scripts.Player.Bases.PowerUpTypes.Shrinker )
            {
                // Durations stack up to the cap: with 4 left, a pill worth 5 and a cap of 7, 9 is
                // clamped to 7.
                currentPowerUpDuration = Mathf.Clamp( e.PowerUpValue + currentPowerUpDuration, 0, maxPowerupDuration );
                TemporaryShrinkTaskHandler();
            }
        }

        protected override void OnParentScreenPauseBegin()
        {
            base.OnParentScreenPauseBegin();
            scaler.Pause();
            // A pill's time stops with the screen, so it cannot end while the scaler drops resizes.
            if( temporaryShrinkTaskQueue != null ) temporaryShrinkTaskQueue.PauseCurrentStep();
        }

        protected override void OnParentScreenPauseEnd()
        {
            base.OnParentScreenPauseEnd();
            scaler.Resume();
            if( temporaryShrinkTaskQueue != null ) temporaryShrinkTaskQueue.ResumeCurrentStep();
        }

        protected override void OnParentScreenReset()
        {
            base.OnParentScreenReset();
            ResizeTo( PlayerSizes.Full );
            sizeWhenShrunk = PlayerSizes.Half;
        }

        protected override void OnGameStart()
        {
            base.OnGameStart();
            // Resuming first matters because a paused Scaler drops Rescale calls, which would lose
            // the Full resize below.
            scaler.Resume();
            ResizeTo( PlayerSizes.Full );
            sizeWhenShrunk = PlayerSizes.Half;
        }

        /// <summary>
        /// The queue is built once and reused, and every later pill restarts it. The wait reads the
        /// duration as it runs, so a stacked or new duration reaches later restarts.
        /// </summary>
        private void TemporaryShrinkTaskHandler()
        {
            // Only the first pill builds and registers the queue; later pills only restart it.
            if( temporaryShrinkTaskQueue == null )
            {
                temporaryShrinkTaskQueue = new TaskQueue( QueueTypes.Reusable );
                TaskManager.AddQueue( temporaryShrinkTaskQueue );
                temporaryShrinkTaskQueue = temporaryShrinkTaskQueue.Run( () =>
                {
                    // A held key during a pill goes one step smaller than usual. The pill also
                    // lowers SizeWhenShrunk to Quarter so that key presses during it reach
                    // Quarter.
                    ResizeTo( shrinkKeyIsDown ? PlayerSizes.Quarter : PlayerSizes.Half );
                    SizeWhenShrunk = PlayerSizes.Quarter;
                } ).ThenWaitUntil( t => t >= currentPowerUpDuration ).Then( () =>
                {
                    // The end step restores the sizes the key would give outside a pill. Clearing
                    // the duration keeps the next pill from stacking on an expired one.
                    ResizeTo( shrinkKeyIsDown ? PlayerSizes.Half : PlayerSizes.Full );
                    SizeWhenShrunk = PlayerSizes.Half;
                    currentPowerUpDuration = 0;
                } );
            }

            // The queue runs again from its first step even when a pill is in progress, so the
            // player shrinks again and the wait uses the clamped total.
            temporaryShrinkTaskQueue.Restart();
        }

        private void OnShrinkKeyDown()
        {
            if( shrinkKeyIsDown ) return;
            // With no mana, ResizeTo refuses this shrink, but the flag is still set so the
            // matching key-up expands.
            ResizeTo( SizeWhenShrunk );
            shrinkKeyIsDown = true;
        }

        private void OnShrinkKeyUp()
        {
            if( !shrinkKeyIsDown ) return;
            ResizeTo( SizeWhenExpanded );
            shrinkKeyIsDown = false;
        }

        #endregion

        #region Classes

        /// <summary>
        /// Wraps one reusable queue with a single easing step. Rescale rewrites the shared
        /// parameters and restarts that step, and Pause and Resume freeze and continue it.
        /// </summary>
        private class Scaler
        {
            private bool paused;
            private readonly ScalerParams p;
            private readonly TaskQueue scaler;

            public Scaler( Transform t )
            {
                p = new ScalerParams { Transform = t };
                scaler = new TaskQueue( QueueTypes.Reusable );
                SetupTheScalerTaskQueue();
            }

            public void Rescale( Vector3 newScale )
            {
                // A delay of -1 makes the next overload keep the previously stored delay.
                Rescale( newScale, -1 );
            }

            public void Rescale( Vector3 newScale, float delay )
            {
                Rescale( newScale, delay, p.Easing );
            }

            public void Rescale( Vector3 newScale, float delay, EaserEase easing )
            {
                // Calls while paused are dropped, not deferred.
                if( paused )
                    return;

                p.FinalScale = newScale;
                // Easing starts from the current scale, so a resize that interrupts another
                // continues from wherever the transform is.
                p.InitialScale = p.Transform.localScale;
                p.Delay = delay <= 0 ? p.Delay : delay;
                p.Easing = easing;
                scaler.Restart();
            }

            public void Pause()
            {
                paused = true;
                scaler.PauseCurrentStep();
            }

            public void Resume()
            {
                paused = false;
                scaler.ResumeCurrentStep();
            }

            private void SetupTheScalerTaskQueue()
            {
                scaler.WaitUntil( ( t ) =>
                {
                    // Progress is t divided by the delay: with a delay of 0.2 and t of 0.1, the
                    // scale is eased halfway between initial and final.
                    p.Transform.localScale = Easer.EaseVector3( p.Easing, p.InitialScale, p.FinalScale, t / p.Delay );
                    // The step ends only when the scale equals the final scale.
                    return p.Transform.localScale == p.FinalScale;
                }, 10, "Player never finished resizing!" );

                TaskManager.AddQueue( scaler );
                scaler.Start();
            }

            /// <summary>
            /// One instance is shared by reference between Rescale and the queued lambda, so new
            /// values reach the step without rebuilding the queue.
            /// </summary>
            class ScalerParams
            {
                public Transform Transform;
                public Vector3 InitialScale = Vector3.one;
                public Vector3 FinalScale = Vector3.one;
                public float Delay = 0.05f;
                public EaserEase Easing = EaserEase.Linear;
            }

        }

        #endregion

    }
}
