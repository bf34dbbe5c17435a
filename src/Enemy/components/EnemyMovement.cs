/*
 * Pushes an enemy's rigidbody down with random impulses and plays its tumble-away after a hit.
 * StartEnemyMovement sets the starting velocity and starts a coroutine that gives downward
 * impulses at random intervals while updateVelocity is set, no bounce runs and speed is below
 * maxVelocity. Spin, called by EnemyPhysics on a hit, starts a one-second scripted path in Update
 * plus a torque. PauseMovement and ResumeMovement save and restore velocity around pauses.
 * ResetMovement clears all of it for reuse from the pool.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Enemy.components
{
    [RequireComponent(typeof(Rigidbody))]
    public sealed class EnemyMovement : MonoBehaviour
    {
        #region FIELDS

        private global::Assets.Scripts.Enemy.Enemy enemy;

        private Rigidbody rb;

        [UsedImplicitly]
        [SerializeField]
        [Range(0f, 1000f)]
        private float maxVelocity = 350f;

        [UsedImplicitly]
        [SerializeField]
        [Range(0f, 300f)]
        private float maxAcceleration = 200f;

        [Range(-200f, 200)]
        [UsedImplicitly]
        [SerializeField]
        private float minAcceleration = -20f;

        [UsedImplicitly]
        [SerializeField]
        [Range(0, 5f)]
        private float maxVelocityUpdateDelay = 3f;

        [Range(.1f, 3f)]
        [SerializeField]
        [UsedImplicitly]
        private float minVelocityUpdateDelay = .1f;

        [UsedImplicitly]
        [SerializeField]
        private float yy = -200f;

        [SerializeField]
        [UsedImplicitly]
        private float xx = -40f;

        // Self reference
        private Transform t;

        // Some cool physics effects variables
        private float screenCenterX;

        private bool bouncing;

        /// <summary>
        /// Seconds since Spin; the tumble ends once this reaches 1.
        /// </summary>
        private float bounceTime;

        private Vector3 bounceOrigin;

        /// <summary>
        /// -1 when hit left of the screen centre and 1 otherwise; it sets both the tumble direction
        /// and the torque sign.
        /// </summary>
        private int screenSideWhenTouchedPlayer;

        private Vector3 currentVelocity;

        private Vector3 currentAngularVelocity;

        /// <summary>
        /// Velocity saved at pause; StartEnemyMovement reads only its y.
        /// </summary>
        private Vector3 previousVelocity;

        /// <summary>
        /// Loop flag for the impulse coroutine; clearing it ends the coroutine at its next check
        /// after the current wait.
        /// </summary>
        private bool updateVelocity;

        #endregion

        #region METHODS

        private void Awake()
        {
            enemy = GetComponent<global::Assets.Scripts.Enemy.Enemy>();
            rb = GetComponent<Rigidbody>();
            t = transform;
            screenCenterX = 0.5f * System.Constants.SizesAndOffsets.MaxCoordinateX;
        }

        private void Update()
        {
            // Move out of bounds if touched player
            if (!bouncing || enemy.IsPaused)
            {
                return;
            }

            bounceTime += Time.deltaTime;

            // For example, with the defaults and a hit left of centre, x = origin.x + (-1)(-40)t,
            // so after 0.5 s the enemy is 20 units right of where it was hit, while y eases from
            // origin.y toward origin.y - 200.
            var newX = bounceOrigin.x + screenSideWhenTouchedPlayer * (xx * bounceTime);
            var newY = Easer.Ease(EaserEase.EnemyDeathYPos, bounceOrigin.y, bounceOrigin.y + yy, bounceTime);
            // The depth stays at the value from activation, and the path is applied through
            // MovePosition.
            rb.MovePosition(new Vector3(newX, newY, enemy.InitialPosition.z));

            if (!(bounceTime >= 1f))
            {
                return;
            }

            // Spinning stays set after the tumble ends, so Spin cannot start the path again before
            // ResetMovement.
            bounceTime = 0f;
            bouncing = false;
        }

        public void PauseMovement()
        {
            currentVelocity = rb.velocity;
            previousVelocity = currentVelocity;
            currentAngularVelocity = rb.angularVelocity;
            // Zeroing velocity halts the body, and clearing updateVelocity ends the impulse
            // coroutine after its current wait.
            rb.velocity = Vector3.zero;
            updateVelocity = false;
        }

        public void StartEnemyMovement()
        {
            if (enemy.IsPaused || !gameObject.activeInHierarchy)
            {
                return;
            }

            // Only the vertical speed carries over, clamped to a fall of 0 to maxVelocity, so any
            // sideways motion is dropped.
            rb.velocity = new Vector3(0, Mathf.Clamp(previousVelocity.y, -maxVelocity, 0f), 0);
            updateVelocity = true;
            // Each call replaces the coroutine still waiting from an earlier call, so only one
            // gives impulses; pausing stops it through updateVelocity.
            StopAllCoroutines();
            StartCoroutine(UpdateVelocity());
        }

        public void ResumeMovement()
        {
            // If StartEnemyMovement returns early because the enemy is paused or inactive, this
            // restored velocity stays; otherwise it is replaced by the clamped vertical part.
            rb.velocity = currentVelocity;
            StartEnemyMovement();
        }

        public void ResetMovement()
        {
            // The saved speed is cleared too, so the next activation starts from rest; only a
            // resume after a pause carries the fall on.
            previousVelocity = Vector3.zero;
            rb.velocity = Vector3.zero;
            currentVelocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            currentAngularVelocity = Vector3.zero;
            t.eulerAngles = Vector3.zero;
            updateVelocity = false;
            bounceTime = 0f;
            bouncing = false;
            Spinning = false;
        }

        private IEnumerator UpdateVelocity()
        {
            while (updateVelocity)
            {
                // No impulses are given during a tumble, which Update drives through MovePosition.
                if (!bouncing)
                {
                    // Once vertical speed reaches maxVelocity no more impulses are added, but
                    // nothing here slows the body back down.
                    if (Mathf.Abs(rb.velocity.y) < maxVelocity)
                    {
                        var velocityIncrement = Vector3.down * Random.Range(minAcceleration, maxAcceleration);
                        rb.AddForce(velocityIncrement, ForceMode.Impulse);
                    }
                }

                // The wait is drawn fresh on each pass: 0.1 to 3 seconds with the defaults.
                yield return new WaitForSeconds(Random.Range(minVelocityUpdateDelay, maxVelocityUpdateDelay));
            }
        }

        public bool Spinning { get; private set; }

        public void Spin()
        {
            // Only the first call starts a tumble; later calls return until ResetMovement clears
            // Spinning.
            if (Spinning)
            {
                return;
            }

            Spinning = true;
            bouncing = true;
            screenSideWhenTouchedPlayer = ScreenSide();
            bounceOrigin = t.position;
            // Torque of 200 about the local z axis, signed by screen side, so enemies on opposite
            // halves spin opposite ways.
            rb.AddRelativeTorque(0, 0, screenSideWhenTouchedPlayer * 200f);
        }

        private int ScreenSide()
        {
            // screenCenterX is half of MaxCoordinateX, and an enemy exactly at the centre counts
            // as right.
            return t.position.x < screenCenterX ? -1 : 1;
        }

        #endregion
    }
}
