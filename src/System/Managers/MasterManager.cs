/*
 * Root component that requires each manager component on its object and publishes them as
 * properties, with a static Instance set on enable. On awake it initializes HOTween and the easer,
 * then wakes the listed managers and after them every other ManagedBase in the scene. Each group
 * goes through three phases: before wake up, wake up, after wake up. Every object in the group
 * finishes a phase before the next phase starts. If a second MasterManager is found on enable, an
 * error is logged and the application is asked to quit.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Managers.InputManager;
using Assets.Scripts.System.Managers.TaskManager;
using Holoville.HOTween;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.System.Managers
{
    [UsedImplicitly]
    [RequireComponent(typeof (GameFlowManager))]
    [RequireComponent(typeof (InputManager.InputManager))]
    [RequireComponent(typeof (AudioManager))]
    [RequireComponent(typeof (OptionsManager))]
    [RequireComponent(typeof (TaskManager.TaskManager))]
    [RequireComponent(typeof (EventsManager))]
    [RequireComponent(typeof (ScreensManager))]
    [RequireComponent(typeof (GUIManager))]
    public sealed class MasterManager : MonoBehaviourBase
    {
        private List<ManagedBase> managers;

        public static MasterManager Instance { get; private set; }

        public TaskManager.TaskManager TaskManager { get; private set; }
        public OptionsManager OptionsManager { get; private set; }
        public AudioManager AudioManager { get; private set; }
        public EventsManager EventsManager { get; private set; }
        public GameFlowManager GameFlowManager { get; private set; }
        public GUIManager GUIManager { get; private set; }
        public InputManager.InputManager InputManager { get; private set; }
        public ScreensManager ScreensManager { get; private set; }

        protected override void OnMBBEnable()
        {
            base.OnMBBEnable();

            // Instance is assigned before the duplicate check, so a duplicate still becomes the
            // Instance while quit is requested.
            Instance = this;

            // Finding more than one active component of this type counts as a duplicate.
            if (GameObject.FindObjectsOfType(GetType()).Length > 1)
            {
                Debug.LogError("MORE THAN ONE MASTERMANAGER PRESENT. THE GAME WILL EXIT NOW...", gameObject);
                Application.Quit();
            }
        }

        protected override void MBBAwake()
        {
            base.MBBAwake();

            HOTween.Init(true, true, true);
            // Done before any manager wakes, so managers can ease values from their first startup
            // routine.
            Easer.Initialize();

            SetUpTheManagers();
            SetupNonManagerManagedObjects();
        }

        private void SetUpTheManagers()
        {
            TaskManager = gameObject.GetComponent< TaskManager.TaskManager >();
            OptionsManager = gameObject.GetComponent< OptionsManager >();
            AudioManager = gameObject.GetComponent< AudioManager >();
            EventsManager = gameObject.GetComponent< EventsManager >();
            GameFlowManager = gameObject.GetComponent< GameFlowManager >();
            GUIManager = gameObject.GetComponent< GUIManager >();
            InputManager = gameObject.GetComponent< InputManager.InputManager >();
            ScreensManager = gameObject.GetComponent< ScreensManager >();

            // ScreensManager is fetched above but is not in this list, so this pass does not run
            // its startup routines.
            managers = new List< ManagedBase >
                       {
                           TaskManager,
                           OptionsManager,
                           AudioManager,
                           EventsManager,
                           GameFlowManager,
                           GUIManager,
                           InputManager
                       };

            // Where is evaluated lazily each time a loop starts. An object that becomes
            // operational during one phase is skipped in the later phases.
            foreach (ManagedBase managedObject in managers.Where(managedObject => !managedObject.IsOperational))
            {
                managedObject.DoBeforeSSWakeUp();
            }

            foreach (ManagedBase managedObject in managers.Where(managedObject => !managedObject.IsOperational))
            {
                managedObject.SSWakeUp();
            }

            foreach (ManagedBase managedObject in managers.Where(managedObject => !managedObject.IsOperational))
            {
                managedObject.DoAfterSSWakeUp();
            }
        }

        private void SetupNonManagerManagedObjects()
        {
            // OrderBy sorts by LoadPriority ascending and keeps scene order for ties. For example,
            // priorities 2, 0, 1 run as 0, 1, 2.
            var managedObjects = FindObjectsOfType< ManagedBase >().ToList();

            managedObjects
                = managedObjects
                   .Where(m => !m.IsManager)
                   .Where(m => !m.IsOperational)
                   .OrderBy(m => m.LoadPriority)
                   .ToList();

            foreach (var managedObject in managedObjects)
            {
                // The per-object logs are written only at the verbose debug level.
                if (DebugSwitches.LevelAllows(DebugLevel.VerboseInfo))
                {
                    Debug.Log(string.Format("[{0}] {1} is not a manager. Running startup routines.", "MasterManager", managedObject.GetType()));
                }

                managedObject.DoBeforeSSWakeUp();
            }

            foreach (var managedObject in managedObjects)
            {
                if (DebugSwitches.LevelAllows(DebugLevel.VerboseInfo))
                {
                    Debug.LogWarning(string.Format("[{0}] waking up {1}", "MasterManager", managedObject.name));
                }

                managedObject.SSWakeUp();
            }

            foreach (var managedObject in managedObjects)
            {
                managedObject.DoAfterSSWakeUp();
            }
        }
    }
}
