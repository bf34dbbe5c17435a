/*
 * Helpers for Transform. They get or add a component, test tags, reparent objects next to a screen
 * found through MasterManager's ScreensManager, read or replace one axis of the local position,
 * the world position or the local scale, and park an object at Vectors.OutOfTheWayPosition.
 * Setters return the transform so calls can be chained.
 */
using System.Linq;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Loops.Bases;
using Assets.Scripts.System.Managers;
using UnityEngine;

namespace Assets.Scripts.System.Extensions
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Uses IsNull instead of a plain reference test, so a component that Unity reports as null
        /// also leads to AddComponent.
        /// </summary>
        public static T GetOrAddComponent<T>(this Transform t) where T : Component
        {
            var component = t.GetComponent<T>();
            return component.IsNull() ? t.gameObject.AddComponent<T>() : component;
        }

        /// <summary>
        /// True if the tag matches any of the given tags. With no tags passed, Any returns false.
        /// </summary>
        public static bool TagIsIn(this Transform t, params string[] tags)
        {
            return tags.Any(t.CompareTag);
        }

        /// <summary>
        /// Passes the parent on, and MakeAChildOfScreen then moves that parent's parent. For a
        /// hierarchy A &gt; B &gt; C, calling this on C moves A, and C needs both a parent and a
        /// grandparent.
        /// </summary>
        public static void MakeParentAChildOfScreen(this Transform t, ScreenType screenType)
        {
            t.parent.MakeAChildOfScreen(screenType);
        }

        /// <summary>
        /// Looks up the screen, and if none is found it logs an error with t as context and leaves
        /// the hierarchy alone. Otherwise t.parent, not t, is reparented under the screen's own
        /// parent, which makes it a sibling of the screen. For A &gt; B &gt; C, calling this on C
        /// moves B.
        /// </summary>
        public static void MakeAChildOfScreen(this Transform t, ScreenType screenType)
        {
            var screen = MasterManager.Instance.ScreensManager.GetScreen(screenType);
            if (screen.IsNull())
            {
                Debug.LogError("the returned screen for " + screenType + " was null. Doing nothing", t);
                return;
            }
            // The screen is looked up a second time here, so the value found at the null check is
            // not reused.
            t.parent.parent = MasterManager.Instance.ScreensManager.GetScreen(screenType).transform.parent;
        }

        /// <summary>
        /// The getters read local position, relative to the parent. The matching world-space
        /// getters follow below.
        /// </summary>
        public static float LocalXPos(this Transform transform)
        {
            return transform.localPosition.x;
        }
        public static float LocalYPos(this Transform transform)
        {
            return transform.localPosition.y;
        }
        public static float LocalZPos(this Transform transform)
        {
            return transform.localPosition.z;
        }

        /// <summary>
        /// Each setter replaces one local axis, keeps the other two and returns the transform. For
        /// example, t.LocalXPos(1).LocalYPos(2) sets both axes.
        /// </summary>
        public static Transform LocalXPos(this Transform transform, float x)
        {
            transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
            return transform;
        }
        public static Transform LocalYPos(this Transform transform, float y)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
            return transform;
        }
        public static Transform LocalZPos(this Transform transform, float z)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
            return transform;
        }

        public static float XPos(this Transform transform)
        {
            return transform.position.x;
        }
        public static float YPos(this Transform transform)
        {
            return transform.position.y;
        }
        public static float ZPos(this Transform transform)
        {
            return transform.position.z;
        }

        /// <summary>
        /// These setters work in world space, so for a parented object Unity works out the local
        /// position needed to reach the new world coordinate.
        /// </summary>
        public static Transform XPos(this Transform transform, float x)
        {
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
            return transform;
        }
        public static Transform YPos(this Transform transform, float y)
        {
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
            return transform;
        }
        public static Transform ZPos(this Transform transform, float z)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, z);
            return transform;
        }

        /// <summary>
        /// These change only localScale, so the resulting world size still depends on the parents'
        /// scales.
        /// </summary>
        public static Transform SetXScale(this Transform transform, float x)
        {
            transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
            return transform;
        }
        public static Transform SetYScale(this Transform transform, float y)
        {
            transform.localScale = new Vector3(transform.localScale.x, y, transform.localScale.z);
            return transform;
        }
        public static Transform SetZScale(this Transform transform, float z)
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, z);
            return transform;
        }

        /// <summary>
        /// Sets the local position, so where the object ends up in the world depends on its parent.
        /// </summary>
        public static void SetOutOfTheWay(this Transform transform)
        {
            transform.localPosition = Vectors.OutOfTheWayPosition;
        }

    }

}
