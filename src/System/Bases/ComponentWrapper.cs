/*
 * Base for behaviours that wrap one component or asset assigned in the inspector and expose it to
 * subclasses through WrappedComponent. During Awake it checks the reference and, if the debug
 * level allows errors, logs an error naming the object and the wrapper type when nothing is
 * assigned.
 */
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.System.Bases
{
    public abstract class ComponentWrapper<T> : MonoBehaviourBase where T : UnityEngine.Object
    {
        /// <summary>
        /// Serialized so the reference is set in the inspector; nothing in this class assigns it.
        /// </summary>
        [SerializeField]
        [UsedImplicitly]
        private T wrappedComponent;

        protected T WrappedComponent
        {
            get { return wrappedComponent; }
        }

        protected override void MBBAwake()
        {
            base.MBBAwake();

            if (wrappedComponent.IsNull()
                && DebugSwitches.LevelAllows(DebugLevel.Error))
            {
                Debug.LogError(string.Format("## {0} has a {1} but it has no component " +
                                             "assigned to it. Assign the reference in the inspector.",
                                             gameObject,
                                             GetType()),
                               gameObject);
            }
        }
    }
}
