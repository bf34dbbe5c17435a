using UnityEngine;
using Random = UnityEngine.Random;
using SAO = Assets.Scripts.System.Constants.SizesAndOffsets;

namespace Assets.Scripts.System.SSUtils
{
    internal class SSRandom
    {
        /// <summary>
        /// Random.Range with floats can return either bound. The bounds come from SizesAndOffsets.
        /// </summary>
        public static Vector3 PositionInsideTheScreenWithFixedDepth(float z)
        {
            float minX = SAO.MinCoordinateX;
            float maxX = SAO.MaxCoordinateX;
            float minY = SAO.MinCoordinateY;
            float maxY = SAO.MaxCoordinateY;
            float x = Random.Range(minX, maxX);
            float y = Random.Range(minY, maxY);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Return a random point between the other two parameters that has at least a minimum distance from
        /// the other point being set
        /// </summary>
        public static Vector3 XYPointBetweenTwoPointsWithAtLeastThisDistanceFromPoint(Vector3 p1, Vector3 p2, Vector3 p3, float minDist)
        {
            // Allows up to 10 redraws. After that the last draw is returned even if it is still
            // closer than minDist. Comparing squared lengths avoids a square root.
            var retValue = Vector3(p1, p2);
            int failures = 0;
            while (failures < 10 && (retValue - p3).sqrMagnitude < minDist * minDist)
            {
                failures++;
                retValue = Vector3(p1, p2);
            }
            return retValue;
        }

        /// <summary>
        /// Generate a random point between the two given points.
        /// </summary>
        /// <param name="p1">One point.</param>
        /// <param name="p2">The other one.</param>
        /// <returns>
        /// Random point.
        /// </returns>
        public static Vector3 XYPointBetweenTwoPoints(Vector3 p1, Vector3 p2)
        {
            // Negative weights mean no skew, so both scales become 1.
            return SkewedXYPointBetweenTwoPoints(p1, p2, -1f, -1f);
        }

        /// <summary>
        /// Generates a Random point between two points skewed towards either coordinate.
        /// </summary>
        /// <param name="p1">One point.</param>
        /// <param name="p2">The other point.</param>
        /// <param name="xWeight">The x weight.</param>
        /// <param name="yWeight">The y weight.</param>
        /// <returns>
        /// Random Point
        /// </returns>
        public static Vector3 SkewedXYPointBetweenTwoPoints(Vector3 p1, Vector3 p2, float xWeight,
                                                            float yWeight)
        {
            if (!Mathf.Approximately(p1.z, p2.z))
            {
                Debug.Log("this should only be used with points that are in the same depth. Using z of the first point");
            }
            // A positive weight scales the whole point p1 or p2, including z. A zero or negative
            // weight leaves the point as it is.
            if (xWeight > 0f)
            {
                p1 = xWeight * p1;
            }
            if (yWeight > 0f)
            {
                p2 = yWeight * p2;
            }
            // A negative weight becomes 1, while a weight of exactly 0 stays 0.
            float minWeight = xWeight < 0 ? 1f : xWeight;
            float maxWeight = yWeight < 0 ? 1f : yWeight;

            // Each axis is clamped between the possibly scaled p1 and p2. The z value always comes
            // from p1.
            float x = Mathf.Clamp(Random.Range(minWeight * p1.x, maxWeight * p2.x), p1.x, p2.x);
            float y = Mathf.Clamp(Random.Range(minWeight * p1.y, maxWeight * p2.y), p1.y, p2.y);
            return new Vector3(x, y, p1.z);
        }

        /// <summary>
        /// Generate a random vector between two vectors
        /// </summary>
        /// <param name="v1">One vector.</param>
        /// <param name="v2">Another vector.</param>
        /// <returns>
        /// a Randomly generated vector between v1 and v2.
        /// </returns>
        public static Vector3 Vector3(Vector3 v1, Vector3 v2)
        {
            // Each axis is drawn independently, so the result lies in the box spanned by v1 and
            // v2, not on the segment between them.
            float x = Random.Range(v1.x, v2.x);
            float y = Random.Range(v1.y, v2.y);
            float z = Random.Range(v1.z, v2.z);

            return new Vector3(x, y, z);
        }

        /// <summary>
        /// makes a random saturated color choosing randomly if the predominant hue is one of the colors and randomly between
        /// the other two color to be set to full based the non predominant one. sets alpha to 1. The first color
        /// has the highest scaling factor
        /// </summary>
        public static Color RandomColor()
        {
            // One channel is random, one is full and one is zero, with alpha 1. Example:
            // hueControl 0 and posOrder true give R random, G 1 and B 0.
            var col = new Color(1.0f, 1.0f, 1.0f, 1);

            bool posOrder = Random.value > 0.5f;

            float topStrengthValue = Random.value;

            int hueControl = Random.Range(0, 3);

            col[hueControl] = topStrengthValue;
            // Offsets 1 and 2 modulo 3 always differ from each other and from hueControl, so all
            // three channels are set.
            col[(hueControl + (posOrder ? 1 : 2)) % 3] = 1.0f;
            col[(hueControl + (posOrder ? 2 : 1)) % 3] = 0.0f;

            return col;
        }

        /// <summary>
        /// This is wrong btw. uses the saturation switch for something which is not. who cares.
        /// </summary>
        public static Color RandomColor(float saturation)
        {
            var col = new Color(1.0f, 1.0f, 1.0f, 1);

            bool posOrder = Random.value > 0.5f;

            float topStrengthValue = Random.value;

            int hueControl = Random.Range(0, 3);

            // Example: saturation 2 gives a full channel of 0.5 and halves the random channel.
            col[hueControl] = topStrengthValue / saturation;
            col[(hueControl + (posOrder ? 1 : 2)) % 3] = 1.0f / saturation;
            col[(hueControl + (posOrder ? 2 : 1)) % 3] = 0.0f;

            return col;
        }

        /// <summary>
        /// random saturated color whose channels are scaled by the given value
        /// </summary>
        public static Color RandomColorHSV(float value)
        {
            var col = new Color(1.0f, 1.0f, 1.0f, 1);

            bool posOrder = Random.value > 0.5f;

            float topStrengthValue = Random.value;

            int hueControl = Random.Range(0, 3);

            // Example: value 0.5 gives channels of random × 0.5, 0.5 and 0.
            col[hueControl] = topStrengthValue * value;
            col[(hueControl + (posOrder ? 1 : 2)) % 3] = value;
            col[(hueControl + (posOrder ? 2 : 1)) % 3] = 0.0f;

            return col;
        }

        /// <summary>
        /// Generic method to pick (or guess) one item randomly from an array or sequence
        /// </summary>
        public static T PickOne<T>(params T[] choices)
        {
            // An empty array returns default(T). The integer Random.Range excludes its max, so the
            // index stays within 0..Length-1.
            return choices.Length == 0 ? default(T) : choices[Random.Range(0, choices.Length)];
        }
        /// <summary>
        /// Either you get a zero or a one. Simple as that.
        /// </summary>
	    public static int ZeroOrOne()
        {
            // The integer Random.Range excludes 2, so this returns only 0 or 1.
            return Random.Range(0, 2);
        }

    }
}
