/*
 * Base for menu screens. On each screen change an instance pauses itself if it is not
 * ScreensManager.CurrentScreen and resumes otherwise, raising pause-begin or pause-end only on an
 * actual state change. CreateEvents builds the event objects once and attaches a
 * KeyInputEventsHandler that sends cancel-key-down to a virtual handler. Disabling raises a
 * disable event, and Reset raises its event at most once each time the screen becomes current.
 */
namespace Assets.Scripts.Screens
{
    using Assets.Scripts.System.Constants.Enums;
    using Assets.Scripts.System.EventHandlers;
    using Assets.Scripts.System.Events;
    using Assets.Scripts.System.Extensions;
    using Assets.Scripts.System.Interfaces;
    using Assets.Scripts.System.Managers;
    using Assets.Scripts.System.Bases;
    using Assets.Scripts.System.Events.GameState;
    using JetBrains.Annotations;
    using UnityEngine;

    public abstract class GameScreenBase : MonoBehaviourBase, ICanUseKeyInputEventsHandler, IRunOnScreen
    {
        private KeyInputEventsHandler keyInputEventsHandler;

        private OnScreenPauseBegin onScreenPauseBegin;

        private OnScreenPauseEnd onScreenPauseEnd;

        private OnScreenReset onScreenReset;

        private OnScreenDisable onScreenDisable;

        /// <summary>
        /// Cleared each time this screen becomes current and set by Reset, so OnScreenReset is
        /// raised once per such period.
        /// </summary>
        protected bool Reseted;

        public abstract ScreenType ScreenType { get; }

        public ScreenState State { get; protected set; }

        /// <summary>
        /// True when t lies under this object's parent or is that parent itself, as IsChildOf
        /// counts a transform as its own child; false when t.IsNull() holds.
        /// </summary>
        public bool IsParentOfThisObject(Transform t)
        {
            return !t.IsNull() && t.IsChildOf(transform.parent);
        }

        protected bool IsCurrentScreen
        {
            get { return this == ScreensManager.CurrentScreen; }
        }

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get
            {
                return StandardEventsTypesToListen.GameStart | StandardEventsTypesToListen.GameOver |
                        StandardEventsTypesToListen.ScreenChange;
            }
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();

            this.onScreenPauseBegin = new OnScreenPauseBegin(this);
            this.onScreenPauseEnd = new OnScreenPauseEnd(this);
            this.onScreenReset = new OnScreenReset(this);
            this.onScreenDisable = new OnScreenDisable(this);

            // The cancel key is bound to the virtual OnCancelKeyDownHandler, so the delegate
            // dispatches to a subclass override; the base version does nothing.
            this.keyInputEventsHandler = gameObject.AddComponent<KeyInputEventsHandler>();
            this.keyInputEventsHandler.Register(
                    Assets.Scripts.System.Constants.Enums.KeyCode.CancelKey, KeyEvent.Down, OnCancelKeyDownHandler);
        }

        protected override void OnMBBDisable()
        {
            base.OnMBBDisable();

            EventsManager.Raise(this.onScreenDisable);
        }

        protected virtual void OnCancelKeyDownHandler()
        {
        }

        protected override void OnScreenChangeHandler(OnScreenChange e)
        {
            base.OnParentScreenActivates();

            if (!IsCurrentScreen)
            {
                Pause();
            }

            else
            {
                this.Reseted = false;
                Resume();
            }
        }

        /// <summary>
        /// Guarded by State, so repeated calls raise pause-begin once; Resume mirrors this for
        /// pause-end.
        /// </summary>
        protected virtual void Pause()
        {
            if (this.State == ScreenState.Paused)
            {
                return;
            }

            EventsManager.Raise(this.onScreenPauseBegin);
            this.State = ScreenState.Paused;
        }

        protected virtual void Resume()
        {
            if (this.State == ScreenState.Normal)
            {
                return;
            }

            EventsManager.Raise(this.onScreenPauseEnd);
            this.State = ScreenState.Normal;
        }

        protected virtual void Reset()
        {
            if (!this.Reseted)
            {
                this.onScreenReset.ScreenToReset = this;
                EventsManager.Raise(this.onScreenReset);
                this.Reseted = true;
            }
        }
    }
}
