/*
 * Turns a managed behaviour into the single shared instance of T, reachable through the static
 * Instance property. On enable it sets LoadPriority to 10 and removes this component if more than
 * one object of the same type is enabled. DoBeforeSSWakeUp then keeps the object across scene
 * loads and claims the static slot, or destroys a later duplicate's whole GameObject. Once the
 * live instance is destroyed or the application quits, Instance returns null. Static fields are
 * separate for each closed generic type, so each T has its own instance and its own quitting flag.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using UnityEngine;

namespace Assets.Scripts.System.ThirdParty
{
    public class Singleton<T> : ManagedBase where T : Component
    {
        /// <summary>
        /// Nothing in this class clears this flag once it is set, so for this T Instance keeps
        /// returning null afterwards.
        /// </summary>
        private static bool applicationIsQuitting = false;

        private static T instance;

        /// <summary>
        ///     The singleton's instance.
        /// </summary>
        public static T Instance
        {
            get
            {
                // Nothing is created on demand; before some object has run DoBeforeSSWakeUp, this
                // returns null.
                if (!applicationIsQuitting)
                {
                    return instance;
                }

                if (GlobalDebugSwitches.VerboseDebugInfo)
                {
                    var msg = "[Singleton] Instance" + typeof(T)
                              + " already destroyed on application quit. Won't create again - "
                              + "returning null.";
                    Debug.LogWarning(msg);
                }

                return null;
            }
        }

        protected override void OnMBBEnable()
        {
            base.OnMBBEnable();

            // Set after the base call, which assigns 1000, so this value is the one that stays.
            LoadPriority = 10;

            // Counts every enabled object of the concrete type, including this one. Destroy(this)
            // removes only the component, while DoBeforeSSWakeUp destroys the whole object.
            if (FindObjectsOfType(GetType()).Length > 1)
            {
                Debug.LogError("more than one "
                               + GetType()
                               + " present. destroying self...",
                               gameObject);
                Destroy(this);
            }
        }

        public override void DoBeforeSSWakeUp()
        {
            base.DoBeforeSSWakeUp();

            DontDestroyOnLoad(gameObject);

            // The first object to reach this stage takes the slot; any later one destroys its
            // GameObject.
            if (instance == null)
            {
                instance = this as T;
                if (DebugSwitches.LevelAllows(DebugLevel.VerboseInfo))
                {
                    Debug.Log(string.Format("[Singleton] A new singleton {0} was created", typeof(T)),
                              gameObject);
                }
            }
            else
            {
                if (DebugSwitches.LevelAllows(DebugLevel.VerboseInfo))
                {
                    Debug.LogWarning(string.Format("[Singleton] Another singleton {0} "
                                                   + "was already present in the scene. This new "
                                                   + "instance is now self-destructing.",
                                                   typeof(T)),
                                     gameObject);
                }
                Destroy(gameObject);
            }

            if (DebugSwitches.LevelAllows(DebugLevel.InitializationPoints))
            {
                Debug.Log(string.Format("MBBAwake(): {0} is now available",
                                        typeof(T)),
                          gameObject);
            }
        }

        protected override void OnMBBDestroy()
        {
            base.OnMBBDestroy();
            // Only the live singleton sets the shared flag for its T when destroyed, and Instance
            // returns null from then on; a duplicate destroying itself leaves it.
            if (instance == this)
            {
                applicationIsQuitting = true;
            }
        }

        private void OnApplicationQuit()
        {
            // Unity sends this before the application quits; from then on Instance returns null.
            applicationIsQuitting = true;
        }
    }
}
