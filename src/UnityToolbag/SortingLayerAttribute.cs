/*
 * Declares an empty PropertyAttribute subclass and an empty component listed under the
 * UnityToolbag component menu.
 */
using UnityEngine;

namespace UnityToolbag {
    public class SortingLayerAttribute : PropertyAttribute {}

    [AddComponentMenu("UnityToolbag/Sorting Layer Exposed")]
    public class SortingLayerExposed : MonoBehaviour {}
}
