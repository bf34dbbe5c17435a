using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSVectorUtils {
    /// <summary>
    /// Every method here computes base * scale + offset per component. For example, base (2,3,0)
    /// with scale (2,2,1) and offset (1,1,0) gives (5,7,0).
    /// </summary>
    public static class RelativeVector {
        private static Vector3 Create(Vector3 baseVector, Vector3 scalingVector, Vector3 relativeToVector) {
            float x = (baseVector.x * scalingVector.x) + relativeToVector.x;
            float y = (baseVector.y * scalingVector.y) + relativeToVector.y;
            float z = (baseVector.z * scalingVector.z) + relativeToVector.z;
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// With a zero offset the result is only the component-wise product.
        /// </summary>
        private static Vector3 Create(Vector3 baseVector, Vector3 scalingVector) {
            return Create(baseVector: baseVector, scalingVector: scalingVector, relativeToVector: Vector3.zero);
        }

        /// <summary>changes vector so that it's the correct vector for children that are relative to parent </summary>
        /// <param name="basePosition">absolute parent position</param>
        /// <param name="localScale">local relative scale</param>
        /// <param name="localPosition">local relative position</param>
        public static Vector3 LocalPosition(Vector3 basePosition, Vector3 localScale, Vector3 localPosition) {
            // The parent position is multiplied by the local scale before the local position is
            // added, so the scale also moves the parent's contribution.
            return Create(basePosition, localScale, localPosition);
        }  
        /// <summary>same as calling LocalPosition(Vector3.zero,Vector3.one, localPosition)</summary>
        /// <param name="localPosition">local relative position</param>
        public static Vector3 LocalPosition(Vector3 localPosition) {
            // A zero base and unit scale give back localPosition unchanged.
            return LocalPosition(Vector3.zero, Vector3.one, localPosition);
        }

        /// <summary>changes the relative local position, from a "local" relative one to what it would actually be used
        /// for a non-relative position using the same format</summary>
        /// <param name="basePosition">absolute parent position</param>
        /// <param name="localPosition">local relative position</param>
        public static Vector3 AbsoluteLocalPosition(Vector3 basePosition, Vector3 localPosition) {
            // This is a plain sum: base (1,2,0) plus local (3,1,0) gives (4,3,0).
            return Create(basePosition, Vector3.one, localPosition);
        }

        /// <summary>multiplies the local scale by the parent scale, component by component</summary>
        /// <param name="baseScale">relative parent scale</param>
        /// <param name="localScale">relative local scale</param>
        public static Vector3 Scale(Vector3 baseScale, Vector3 localScale) {
            // Scales multiply per axis: base (2,2,1) with local (0.5,3,1) gives (1,6,1).
            return Create(baseScale, localScale);
        }
        /// <summary>same as calling Scale(Vector3.one, localScale)</summary>
        /// <param name="localScale">relative local scale</param>
        public static Vector3 Scale(Vector3 localScale) {
            // Returns localScale unchanged.
            return Scale(Vector3.one, localScale);
        }
    }
}
