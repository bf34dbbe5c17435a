/*
 * Static event bus keyed by event class, holding one combined delegate of listeners for each type.
 * Listener adds or removes a handler, and Raise invokes whatever is stored under the compile-time
 * type argument. Once the application quits or this component is destroyed, a static flag turns
 * Listener and Raise into no-ops, and destruction also empties the table. The table and flag are
 * static, so every caller shares them no matter which instance exists.
 */
namespace Assets.Scripts.System.Managers
{
    using global::System;
    using global::System.Collections.Generic;
    using Assets.Scripts.System.Bases;
    using Constants;
    using Constants.Enums;
    using Events.Bases;
    using SSUtils;
    using UnityEngine;

    public class EventsManager : ManagedBase
    {
        private static bool applicationIsQuitting = false;

        /// <summary>
        /// Lookups use typeof(T) from the generic argument, not the runtime type of the event. So
        /// Raise&lt;GameEventBase&gt;(x) only reaches handlers registered for GameEventBase itself.
        /// </summary>
        private static readonly Dictionary<Type, Delegate> EventsToHandlers = new Dictionary<Type, Delegate>();

        protected override void OnMBBEnable()
        {
            base.OnMBBEnable();

            // Marking itself as a manager keeps MasterManager's non-manager startup pass from
            // picking it up.
            IsManager = true;
        }

        public static void Listener<T>(AddOrRemove addOrRemove, EventDelegate<T> del) where T : GameEventBase
        {
            if (applicationIsQuitting)
            {
                return;
            }

            switch (addOrRemove)
            {
                case AddOrRemove.Add: AddListener(del); break;
                case AddOrRemove.Remove: RemoveListener(del); break;
            }
        }

        public static void Raise<T>(T e) where T : GameEventBase
        {
            if (applicationIsQuitting)
            {
                return;
            }

            if (e == null)
            {
                Debug.LogError("Trying to raise null event. \nTry not to raise events in MBBAwake()");

                return;
            }

            Delegate del;

            if (!EventsToHandlers.TryGetValue(typeof(T), out del))
            {
                if (GlobalDebugSwitches.DebugInfoEnabled)
                {
                    Debug.Log("Tried to raise " + e + " but it had no listeners.");
                }

                return;
            }

            // If the stored delegate is not an EventDelegate<T>, the cast yields null and the
            // raise silently does nothing.
            EventDelegate<T> handler = del as EventDelegate<T>;

            if (handler != null)
            {
                handler(e);
            }
        }

        public static bool EventExists<T>() where T : GameEventBase
        {
            Delegate del;

            return EventsToHandlers.TryGetValue(typeof(T), out del);
        }

        private static void AddListener<T>(EventDelegate<T> handler) where T : GameEventBase
        {
            Delegate del;

            if (EventsToHandlers.TryGetValue(typeof(T), out del))
            {
                // Avoid duplicates
                del = Delegate.Remove(del, handler);
                EventsToHandlers[typeof(T)] = Delegate.Combine(del, handler);
            }
            else
            {
                EventsToHandlers[typeof(T)] = handler;
            }
        }

        private static void RemoveListener<T>(EventDelegate<T> handler) where T : GameEventBase
        {
            if (applicationIsQuitting)
            {
                return;
            }

            Delegate del;

            if (EventsToHandlers.TryGetValue(typeof(T), out del))
            {
                Delegate currentDel = Delegate.Remove(del, handler);

                // Remove returns null once the last handler is gone. Deleting the key then makes
                // EventExists report false again.
                if (currentDel == null)
                {
                    EventsToHandlers.Remove(typeof(T));
                }
                else
                {
                    EventsToHandlers[typeof(T)] = currentDel;
                }
            }
        }

        protected override void OnMBBDestroy()
        {
            base.OnMBBDestroy();

            // This class never clears the flag, so after destruction every later Listener and
            // Raise call returns immediately.
            applicationIsQuitting = true;
            EventsToHandlers.Clear();
        }

        private void OnApplicationQuit()
        {
            applicationIsQuitting = true;
        }

        public delegate void EventDelegate<in T>(T e) where T : GameEventBase;
    }
}
