/*
 * Common base for the game's behaviours. It wraps Unity's Awake, Start, OnEnable, OnDisable and
 * OnDestroy and passes each one on to a protected MBB virtual, which subclasses override instead.
 * It also holds lazy caches for the transform, the rigidbody, the debug switches and the parent
 * screen. On enable it registers with SceneObjectsConcentrator and subscribes to the standard game
 * and screen events chosen by StandardEventsToListen, plus any that HandleEventListeners adds; on
 * destroy it deregisters and unsubscribes. Incoming events are checked against the same flags and
 * turned into simpler hooks such as OnParentScreenActivates or OnGameOver.
 */
using System;
using Assets.Scripts.Screens;
using Assets.Scripts.System.Events.GameState;
using JetBrains.Annotations;
using UnityEngine;
using Assets.Scripts.System.Concentrators;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers;
using Enums = Assets.Scripts.System.Constants.Enums;

namespace Assets.Scripts.System.Bases
{
    public abstract class MonoBehaviourBase : MonoBehaviour
    {
        #region "config"

        /// <summary>
        /// Per-object level set in the inspector; it is read only when DebugSwitches is first used,
        /// so changing it later does not affect that instance.
        /// </summary>
        [SerializeField]
        [UsedImplicitly]
        protected DebugLevel DebugLevel = DebugLevel.Error;

        #endregion

        /// <summary>
        /// Starts true and is cleared the first time the screen lookup finds no parent; after that
        /// the lookup is never tried again and the screen-specific branches below are skipped.
        /// </summary>
        private bool isThisAScreenObject = true;

        private DebugSwitches debugSwitches;
        // ReSharper disable once InconsistentNaming
        protected DebugSwitches DebugSwitches
        {
            get { return debugSwitches ?? (debugSwitches = new DebugSwitches(DebugLevel)); }
        }

        // ReSharper disable once InconsistentNaming
        protected static MasterManager MM
        {
            get { return MasterManager.Instance; }
        }

        private GameScreenBase parentScreen;
        
        protected GameScreenBase ParentScreen
        {
            get
            {
                // The lookup runs only while no screen is cached and the object is still assumed
                // to belong to one; a screen given through the setter is returned as it is.
                if (isThisAScreenObject && parentScreen.IsNull())
                {
                    parentScreen = MM.ScreensManager.GetObjectParentScreen(transform);

                    if (parentScreen.IsNull())
                    {
                        isThisAScreenObject = false;
                    }
                }
                return parentScreen;
            }
            set { parentScreen = value; }
        }

        /// <summary>
        /// False unless a subclass overrides it; when false, OnDisable keeps the listeners, so a
        /// disabled object still receives events until it is destroyed.
        /// </summary>
        protected virtual bool RemoveEventListenersWhenDisabling
        {
            get;
            set;
        }

        public bool IsChildOfTheCurrentScreen()
        {
            // If the lookup found no screen and CurrentScreen is also null, the two compare equal
            // and this returns true.
            return ParentScreen == ScreensManager.CurrentScreen;
        }

        private bool transformWasCached;
        private Transform cachedTransform;
        /// <summary>
        /// Hides Component.transform with a cached lookup; the flag stops repeated GetComponent
        /// calls after the first one.
        /// </summary>
        public new Transform transform
        {
            get
            {
                if (!transformWasCached && cachedTransform.IsNull())
                {
                    cachedTransform = GetComponent<Transform>();
                    transformWasCached = true;
                }
                return cachedTransform;
            }
        }

        private bool rigidBodyWasCached;
        private Rigidbody cachedRigidbody;
        public new Rigidbody rigidbody
        {
            get
            {
                // If no Rigidbody is attached, GetComponent runs once and null is returned from
                // then on, because the flag is already set.
                if (!rigidBodyWasCached && cachedRigidbody.IsNull())
                {
                    cachedRigidbody = GetComponent<Rigidbody>();
                    rigidBodyWasCached = true;
                }
                return cachedRigidbody;
            }
        }

        #region Unity's event functions

        private bool destroyed;

        private void OnEnable()
        {
            // The handler skips Add while listeners are already registered, so enabling again
            // without a removal in between does not subscribe twice.
            HandleEventListenersInternal(Enums.AddOrRemove.Add);
            SceneObjectsConcentrator.Register(this);

            if (DebugSwitches.LevelAllows(DebugLevel.Info)
                || DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.Log(string.Format("Enabled {0}", gameObject));
            }
            // The subclass hook runs after registration and subscription, so overrides can count
            // on those events already being hooked up.
            OnMBBEnable();
        }

        private void OnDisable()
        {
            // Listeners are removed on disable only when the subclass asks for it; otherwise they
            // stay until OnDestroy.
            if (destroyed
                || RemoveEventListenersWhenDisabling)
            {
                HandleEventListenersInternal(Enums.AddOrRemove.Remove);
            }

            if (DebugSwitches.LevelAllows(DebugLevel.Info)
                || DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.Log(string.Format("Disabled {0}", gameObject));
            }
            OnMBBDisable();
        }

        private void OnDestroy()
        {
            // Order on destroy is deregistration, then the final listener removal, then the
            // subclass hook, so OnMBBDestroy runs with events already unsubscribed.
            SceneObjectsConcentrator.DeRegister(this);
            // OnDisable comes before OnDestroy, so this flag is still false during the disable
            // that precedes destruction; listeners that disable kept are removed here.
            destroyed = true;
            HandleEventListenersInternal(Enums.AddOrRemove.Remove);
            OnMBBDestroy();
        }

        private void Awake()
        {
            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.Log(string.Format("{0} will wake up now", GetType()));
            }
            // Unity calls Awake before the first OnEnable, so the events created here exist before
            // HandleEventListeners first subscribes to them, and before MBBAwake runs.
            CreateEventsInternal();
            MBBAwake();
        }

        private void Start()
        {
            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.Log(string.Format("{0} will start now", GetType()));
            }
            MBBStart();
        }

        protected virtual void OnMBBEnable()
        {
        }

        protected virtual void OnMBBDisable()
        {
        }

        protected virtual void OnMBBDestroy()
        {
        }

        protected virtual void MBBAwake()
        {
        }

        protected virtual void MBBStart()
        {
        }

        #endregion

        [Flags]
        protected enum StandardEventsTypesToListen
        {
            None = 0x0,
            GameStart = 0x1,
            GameOver = 0x2,
            PauseBegin = 0x4,
            PauseEnd = 0x8,
            ScreenChange = 0x10,
            ScreenReset = 0x20,
            Last = 0x21,
            /// <summary>
            /// All combines the six single bits, giving 0x3F.
            /// </summary>
            All = GameStart
                  | GameOver
                  | PauseBegin
                  | PauseEnd
                  | ScreenChange
                  | ScreenReset
        }

        /// <summary>
        /// Defaults to None, so a subclass listens to no standard events unless it overrides this.
        /// The value is read again on every add, remove and dispatch, so a flag cleared between add
        /// and remove means no Remove call is made for that event.
        /// </summary>
        protected virtual StandardEventsTypesToListen StandardEventsToListen
        {
            get { return StandardEventsTypesToListen.None; }
        }

        private bool eventsWereCreated;
        /// <summary>
        /// Makes sure CreateEvents runs at most once per object; a second call only logs at Info
        /// level.
        /// </summary>
        private void CreateEventsInternal()
        {
            if (eventsWereCreated == true)
            {
                if (DebugSwitches.LevelAllows(DebugLevel.Info))
                {
                    Debug.LogWarning(GetType() + " tried to create events a second time");
                }
                return;
            }
            CreateEvents();
            eventsWereCreated = true;
            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.Log(GetType() + " just ran CreateEvents()");
            }
        }

        private void NotListeningErrorMessage(StandardEventsTypesToListen ev)
        {
            Debug.LogError(gameObject.GetType() + " is configured to not listen to this event. " + ev,
                           gameObject);
        }

        private bool eventRegistered;

        /// <summary>
        /// Subscribes or unsubscribes one internal handler for each flag set in
        /// StandardEventsToListen, then lets the subclass do the same through HandleEventListeners.
        /// Only Add is skipped when listeners are already registered; Remove always goes through,
        /// so a removal in OnDisable and another in OnDestroy both reach EventsManager.
        /// </summary>
        private void HandleEventListenersInternal(Enums.AddOrRemove addOrRemove)
        {
            if (addOrRemove == Enums.AddOrRemove.Add
                && eventRegistered)
            {
                return;
            }

            // For example, with StandardEventsToListen set to PauseBegin | GameOver (0x4 | 0x2 =
            // 0x6), only the PauseBegin and GameOver subscriptions below are made.
            if ((StandardEventsToListen & StandardEventsTypesToListen.PauseBegin) != StandardEventsTypesToListen.None)
            {
                EventsManager.Listener<OnScreenPauseBegin>(addOrRemove, OnPauseBeginHandlerInternal);
            }

            if ((StandardEventsToListen & StandardEventsTypesToListen.PauseEnd) != StandardEventsTypesToListen.None)
            {
                EventsManager.Listener<OnScreenPauseEnd>(addOrRemove, OnPauseEndHandlerInternal);
            }

            if ((StandardEventsToListen & StandardEventsTypesToListen.ScreenChange) != StandardEventsTypesToListen.None)
            {
                EventsManager.Listener<Events.OnScreenChange>(addOrRemove,
                                                              OnScreenChangeHandlerInternal);
            }

            if ((StandardEventsToListen & StandardEventsTypesToListen.ScreenReset) != StandardEventsTypesToListen.None)
            {
                EventsManager.Listener<Events.OnScreenReset>(addOrRemove, OnScreenResetInternal);
            }

            if ((StandardEventsToListen & StandardEventsTypesToListen.GameStart) != StandardEventsTypesToListen.None)
            {
                EventsManager.Listener<OnGameStart>(addOrRemove, OnGameStartHandlerInternal);
            }

            if ((StandardEventsToListen & StandardEventsTypesToListen.GameOver) != StandardEventsTypesToListen.None)
            {
                EventsManager.Listener<OnGameOver>(addOrRemove, OnGameOverHandlerInternal);
            }

            HandleEventListeners(addOrRemove);

            // Remove clears the flag and Add sets it, so the next enable after a removal
            // subscribes again.
            eventRegistered = addOrRemove == Enums.AddOrRemove.Remove
                ? false
                : true;
        }

        private void OnScreenResetInternal(Events.OnScreenReset e)
        {
            // Each internal handler repeats the flag test used when subscribing; a handler reached
            // while its flag is clear logs an error and does nothing else.
            if ((StandardEventsToListen & StandardEventsTypesToListen.ScreenReset)
                == StandardEventsTypesToListen.None)
            {
                NotListeningErrorMessage(StandardEventsTypesToListen.ScreenReset);
                return;
            }

            // The reset reaches OnParentScreenReset only when the event names this object's own
            // parent screen, and only while the object is still taken to belong to a screen.
            if (isThisAScreenObject
                && e.ScreenToReset == ParentScreen)
            {
                OnParentScreenReset();
            }
        }

        private void OnPauseBeginHandlerInternal(OnScreenPauseBegin e)
        {
            if ((StandardEventsToListen & StandardEventsTypesToListen.PauseBegin)
                == StandardEventsTypesToListen.None)
            {
                NotListeningErrorMessage(StandardEventsTypesToListen.PauseBegin);
                return;
            }

            // OnAnyScreenPauseBegin runs for every subscribed object, before any screen filtering.
            OnAnyScreenPauseBegin();

            // Returns early for objects under the current screen, so OnParentScreenPauseBegin runs
            // for objects on other screens and for objects without a screen; pause end below runs
            // its hook in the opposite case.
            if (isThisAScreenObject
                && IsChildOfTheCurrentScreen())
            {
                return;
            }

            OnParentScreenPauseBegin();
        }

        private void OnPauseEndHandlerInternal(OnScreenPauseEnd e)
        {
            if ((StandardEventsToListen & StandardEventsTypesToListen.PauseEnd)
                == StandardEventsTypesToListen.None)
            {
                NotListeningErrorMessage(StandardEventsTypesToListen.PauseEnd);
                return;
            }

            OnAnyScreenPauseEnd();

            // Here the parent-screen hook runs only for screen objects whose parent is the current
            // screen.
            if (isThisAScreenObject
                && IsChildOfTheCurrentScreen())
            {
                OnParentScreenPauseEnd();
            }
        }

        private void OnScreenChangeHandlerInternal(Events.OnScreenChange e)
        {
            if ((StandardEventsToListen & StandardEventsTypesToListen.ScreenChange)
                == StandardEventsTypesToListen.None)
            {
                NotListeningErrorMessage(StandardEventsTypesToListen.ScreenChange);
                return;
            }

            // Each screen object gets exactly one of Activates or Deactivates, chosen by comparing
            // its parent with ScreensManager.CurrentScreen when the event arrives; every
            // subscribed object then gets OnScreenChangeHandler.
            if (isThisAScreenObject)
            {
                if (IsChildOfTheCurrentScreen())
                {
                    OnParentScreenActivates();
                }
                else
                {
                    OnParentScreenDeactivates();
                }
            }

            OnScreenChangeHandler(e);
        }

        /// <summary>
        /// Game start and game over apply no screen filtering; every subscribed object gets the
        /// hook.
        /// </summary>
        private void OnGameStartHandlerInternal(OnGameStart e)
        {
            if ((StandardEventsToListen & StandardEventsTypesToListen.GameStart)
                == StandardEventsTypesToListen.None)
            {
                NotListeningErrorMessage(StandardEventsTypesToListen.GameStart);
                return;
            }

            OnGameStart();
        }

        private void OnGameOverHandlerInternal(OnGameOver e)
        {
            if ((StandardEventsToListen & StandardEventsTypesToListen.GameOver)
                == StandardEventsTypesToListen.None)
            {
                NotListeningErrorMessage(StandardEventsTypesToListen.GameOver);
                return;
            }

            OnGameOver();
        }

        #region "specific handling overrides"

        /// <summary>
        /// Called once, from Awake and before MBBAwake; override it to create the events this
        /// object owns.
        /// </summary>
        protected virtual void CreateEvents()
        {
        }

        /// <summary>
        /// Called from the enable path and the disable or destroy paths with the matching
        /// AddOrRemove value, after the standard listeners are handled.
        /// </summary>
        protected virtual void HandleEventListeners(Enums.AddOrRemove addOrRemove)
        {
        }

        protected virtual void OnParentScreenPauseBegin()
        {
        }

        protected virtual void OnParentScreenPauseEnd()
        {
        }

        protected virtual void OnAnyScreenPauseBegin()
        {
        }

        protected virtual void OnAnyScreenPauseEnd()
        {
        }

        protected virtual void OnScreenChangeHandler(Events.OnScreenChange e)
        {
        }

        protected virtual void OnParentScreenReset()
        {
        }

        protected virtual void OnParentScreenActivates()
        {
        }

        protected virtual void OnParentScreenDeactivates()
        {
        }

        protected virtual void OnGameStart()
        {
        }

        protected virtual void OnGameOver()
        {
        }

        #endregion
    }
}
