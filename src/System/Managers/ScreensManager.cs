/*
 * Maps each scene screen to its ScreenType and moves between screens by asking a
 * CamerasTransitioner to animate the cameras, then raising an OnScreenChange event once that
 * transition reports it has finished. Awake builds the lookup and sets the initial screen, Start
 * attaches the transitioner, and each public GoToScreen overload calls the private GoToScreen.
 * Current and previous screens change only when the event is raised, not when the transition
 * begins, and the static CurrentScreen keeps its default until the first transition completes.
 */
namespace Assets.Scripts.System.Managers {
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using Assets.Scripts.System.Bases;
    using Assets.Scripts.System.Constants;
    using Assets.Scripts.System.Events;
    using Assets.Scripts.System.Extensions;
    using Assets.Scripts.Screens;
    using Assets.Scripts.System.Concentrators;
    using UnityEngine;
    using Assets.Scripts.System.Constants.Enums;
    using Assets.Scripts.System.Managers.TaskManager;

    public sealed class ScreensManager : ManagedBase {
        public static GameScreenBase CurrentScreen { get; private set; }

        /// <summary>
        /// Keyed by the int value of ScreenType. A second screen with the same type makes
        /// Dictionary.Add throw during Awake, and GetScreen throws for a type with no registered
        /// screen.
        /// </summary>
        private readonly Dictionary<int, GameScreenBase> screenTypeToGameScreen = new Dictionary<int, GameScreenBase>();
        private int totalGameScreens;
        private GameScreenBase currentScreen, previousScreen;

        private CamerasTransitioner camerasTransitioner;
        private OnScreenChange onScreenChange;
        /// <summary>
        /// Starts as a queue never handed to TaskManager; each GoToScreen replaces it with the
        /// queue returned by WaitUntil.
        /// </summary>
        private TaskQueue transitionQueue = new TaskQueue();

        public T GetScreen<T>(ScreenType screenType) where T : GameScreenBase { return (T) GetScreen(screenType); }
        public GameScreenBase GetScreen(ScreenType screenType) { return screenTypeToGameScreen[(int) screenType]; }
        public void GoToScreen(ScreenType screenType) { GoToScreen(screenType, Defaults.DefaultScreenTransitionTime); }
        public void GoToScreenTakingThisLong(ScreenType screenType, float duration) { GoToScreen(screenType, duration); }
        /// <summary>
        /// The duration of -1 is passed on to the transitioner as the request for an immediate
        /// change.
        /// </summary>
        public void GoToScreenImmediately(ScreenType screen) { GoToScreen(screen, -1f); }

        /// <summary>
        /// Scans screens in dictionary value order and returns the first one that reports being a
        /// parent of t.
        /// </summary>
        public GameScreenBase GetObjectParentScreen(Transform t) {
            for (var i = 0; i < totalGameScreens; i++) {
                if (GameScreens[i].IsParentOfThisObject(t))
                    return GameScreens[i];
            }

            if (DebugSwitches.LevelAllows(DebugLevel.Info))
                Debug.Log("The object " + t + " is not parented to any screen. Returning null.", gameObject);

            return null;
        }

        #region MonoBehaviour
        protected override void OnMBBEnable() {
            base.OnMBBEnable();
            IsManager = true;
        }

        protected override void MBBAwake() {
            base.MBBAwake();

            FillScreenTypeToGameScreenDictionary();
            GameScreens = screenTypeToGameScreen.Values.ToList();
            totalGameScreens = GameScreens.Count;
            // Both fields start at the initial screen, so the first OnScreenChange reports that
            // screen as the previous one.
            currentScreen = previousScreen = GetScreen(Defaults.InitialScreenType);
        }

        protected override void MBBStart() {
            base.MBBStart();
            camerasTransitioner = transform.GetOrAddComponent<CamerasTransitioner>();
        }

        private void FillScreenTypeToGameScreenDictionary() {
            var gameScreens = SceneObjectsConcentrator.GetObjects<GameScreenBase>();

            foreach (var screen in gameScreens) {
                screenTypeToGameScreen.Add((int)screen.ScreenType, screen);
            }
        }

        private List<GameScreenBase> GameScreens { get; set; }
        #endregion

        private void GoToScreen(ScreenType screenType, float duration) {
            // Stop dequeues all but the last step of the previous transition's queue, which cuts
            // its wait short before the new transition is requested.
            transitionQueue.Stop();

            if (DebugSwitches.LevelAllows(DebugLevel.Info)) {
                Debug.LogWarning("going from " + currentScreen.ScreenType + " to " + screenType, gameObject);
                Debug.LogError    ("will now ask for a camera transition", gameObject);
            }
            camerasTransitioner.TransitionCamerasToScreen(GetScreen(screenType), duration);
            // The raise is deferred: WaitUntil polls CameraTransitionHasFinished on each
            // TaskManager Update and runs the Then action only after it returns true.
            transitionQueue = TaskManager.TaskManager.WaitUntil(camerasTransitioner.CameraTransitionHasFinished).Then(() => {
                if (DebugSwitches.LevelAllows(DebugLevel.Info)) Debug.LogError("transition finished! raising screen change event...", gameObject);
                RaiseOnScreenChange(screenType);
            });
        }

        #region Events
        protected override StandardEventsTypesToListen StandardEventsToListen { get { return StandardEventsTypesToListen.None; } }
        protected override void CreateEvents() {
            base.CreateEvents();
            // One event instance is created and reused, and RaiseOnScreenChange overwrites its two
            // screens before every raise.
            onScreenChange = new OnScreenChange(this);
        }

        private void RaiseOnScreenChange(ScreenType screenType) {
            if (DebugSwitches.LevelAllows(DebugLevel.Info))
                Debug.Log("Finished transitioning. Raising OnScreenChange", gameObject);

            UpdateCurrPrevScreensFields(screenType);

            onScreenChange.CurrentScreen = currentScreen;
            onScreenChange.PreviousScreen = previousScreen;
            EventsManager.Raise(onScreenChange);
        }

        private void UpdateCurrPrevScreensFields(ScreenType screenType) {
            // Looked up from currentScreen's type, so this is the screen being left. Going from
            // Menu to Game sets previous to Menu and current to Game.
            previousScreen = GetScreen(currentScreen.ScreenType);
            currentScreen = GetScreen(screenType);
            CurrentScreen = currentScreen;
        }
        #endregion
    }
}
