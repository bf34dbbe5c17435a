using UnityEngine;
using Assets.Scripts.System.Constants.Enums;

namespace Assets.Scripts.System.Extensions
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Obtains the root gameobject: attention, it does not gets the root transform of this gameobject!
        /// </summary>
        /// <param name="go">The gameobject to return its root</param>
        public static GameObject RootGameObject(this GameObject go)
        {
            // Goes up one level only, and only when the object is named ColliderContainer or Main.
            return go.transform.name == "ColliderContainer" || go.transform.name == "Main" ? go.transform.parent.gameObject : go;
        }

        public static GameObject Parent(this GameObject go)
        {
            var parent = go.transform.parent;
            // With no parent, returns the object itself rather than null.
            return parent.IsNull() ? go : go.transform.parent.gameObject;
        }

        public static void MakeParentAChildOfScreen(this GameObject t, ScreenType screenType)
        {
            // Moves this object's parent, not the object itself.
            TransformExtensions.MakeParentAChildOfScreen(t.transform, screenType);
        }

        public static void SetOutOfTheWay(this GameObject go)
        {
            // Only moves it; the object stays active.
            go.transform.SetOutOfTheWay();
        }

    }
}
