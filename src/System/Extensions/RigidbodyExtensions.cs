/*
 * Each setter rebuilds the velocity with one axis replaced and the other two kept, then returns
 * the same Rigidbody so calls can be chained.
 */
using UnityEngine;

namespace Assets.Scripts.System.Extensions
{
    public static class RigidbodyExtensions
    {
        /// <summary>
        /// Example: a velocity of (1, 2, 3) with SetXVelocity(5) becomes (5, 2, 3), and chaining
        /// SetYVelocity(0) then gives (5, 0, 3).
        /// </summary>
        public static Rigidbody SetXVelocity(this Rigidbody rigidbody, float x)
        {
            rigidbody.velocity = new Vector3(x, rigidbody.velocity.y, rigidbody.velocity.z);
            return rigidbody;
        }

        public static Rigidbody SetYVelocity(this Rigidbody rigidbody, float y)
        {
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, y, rigidbody.velocity.z);
            return rigidbody;
        }

        public static Rigidbody SetZVelocity(this Rigidbody rigidbody, float z)
        {
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, z);
            return rigidbody;
        }
    }
}
