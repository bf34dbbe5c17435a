using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSPhysicsUtils
{
    /// <summary>
    /// Disk-shaped hit tests: a centre hit is accepted only when enough rays around it hit the same
    /// object.
    /// </summary>
    public class SSRayCast
    {
        /// <summary>
        /// uses a disk around the rayCast 3D points to evaluate if the center hit by the rayCast is inside, we return
        /// true is at least 7 out of 11 is hit
        /// </summary>
        public static bool Disk(RaycastHit centerHit, Ray centerRay, float diskRadius, out RaycastHit[] diskRayCastHits)
        {
            diskRayCastHits = new RaycastHit[11];
            Vector3 centerRayOrigin = centerRay.origin;
            Vector3 centerRayDirection = centerRay.direction;
            int hitCount = 0;
            int rayCount;
            for (rayCount = 1; rayCount <= 11; rayCount++)
            {
                // Builds 11 rays on a circle of diskRadius at angle 2πk/11 for k = 1..11, where k
                // = 11 gives 2π, the same as 0. The offset is in world X and Y only, so the disk
                // lies in the world XY plane whatever the ray direction.
                Vector3 rayStart = centerRayOrigin +
                    new Vector3(diskRadius * Mathf.Cos(2 * rayCount * Mathf.PI / 11),
                    diskRadius * Mathf.Sin(2 * rayCount * Mathf.PI / 11),
                    0f);
                Ray newRay = new Ray(rayStart, centerRayDirection);
                // A ray that hits nothing leaves the hit at default, with point Vector3.zero. The
                // zero-point test below treats that as a miss before touching its collider.
                Physics.Raycast(newRay, out diskRayCastHits[rayCount - 1]);
                if (diskRayCastHits[rayCount - 1].point != Vector3.zero &&
                    diskRayCastHits[rayCount - 1].collider.gameObject == centerHit.collider.gameObject)
                {
                    hitCount++;
                }
            }
            // Needs 7 of the 11 rays, just over 63%.
            if (hitCount >= 7)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// uses a disk around the rayCast 3D points to evaluate if the center hit by the rayCast is inside, we return
        /// true is at least 7 out of 11 is hit
        /// </summary>
        public static bool Disk(RaycastHit2D centerHit, Ray centerRay, float diskRadius, out RaycastHit2D[] diskRayCastHits)
        {
            diskRayCastHits = new RaycastHit2D[11];
            Vector3 centerRayOrigin = centerRay.origin;
            Vector3 centerRayDirection = centerRay.direction;
            int hitCount = 0;
            int rayCount;
            for (rayCount = 1; rayCount <= 11; rayCount++)
            {
                Vector3 rayStart = centerRayOrigin +
                    new Vector3(diskRadius * Mathf.Cos(2 * rayCount * Mathf.PI / 11),
                    diskRadius * Mathf.Sin(2 * rayCount * Mathf.PI / 11),
                    0f);
                Ray newRay = new Ray(rayStart, centerRayDirection);
                // GetRayIntersection tests the 3D ray against 2D colliders. A miss leaves point at
                // Vector2.zero.
                diskRayCastHits[rayCount - 1] = Physics2D.GetRayIntersection(newRay);
                if (diskRayCastHits[rayCount - 1].point != Vector2.zero &&
                    diskRayCastHits[rayCount - 1].collider.gameObject == centerHit.collider.gameObject)
                {
                    hitCount++;
                }
            }
            if (hitCount >= 7)
            {
                return true;
            }
            return false;
        }
    }
}
