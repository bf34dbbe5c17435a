/*
 * Handles an enemy's first contact with the player or a bomb and switches its colliders on and
 * off. On that first trigger it turns collisions off, tints the enemy, starts the tumble and hit
 * face, and raises the enemy's hit event. HitPlayer then blocks further hits until ResetPhysics,
 * which Enemy.ResetEnemy calls when the enemy goes back to the pool.
 */
using Assets.Scripts.System.Constants.Enums;
using JetBrains.Annotations;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Managers;
using UnityEngine;

namespace Assets.Scripts.Enemy.components
{
    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(EnemyFace))]
    [RequireComponent(typeof(global::Assets.Scripts.Enemy.Enemy))]
    public class EnemyPhysics : MonoBehaviour
    {
        private Rigidbody rb;

        /// <summary>
        /// All colliders on this object and its children, cached once in Awake.
        /// </summary>
        private Collider[] col;

        private EnemyFaces enemyFaces;

        private EnemyMovement enemyMovement;

        private global::Assets.Scripts.Enemy.Enemy enemy;

        private int totalColliders;

        #region AWAKE

        private void Awake()
        {
            rb = GetComponent<Rigidbody>();
            col = GetComponentsInChildren<Collider>();
            enemy = GetComponent<global::Assets.Scripts.Enemy.Enemy>();
            totalColliders = col.Length;
            enemyFaces = GetComponent<EnemyFaces>();
            enemyMovement = GetComponent<EnemyMovement>();
        }

        #endregion

        #region PROPERTIES

        public bool HitPlayer { get; private set; }

        #endregion

        #region METHODS

        private void OnTriggerEnter(Collider otherCol)
        {
            if (!HitPlayer)
            {
                if (otherCol.CompareTag("Player") || otherCol.CompareTag("Bomb"))
                {
                    // A hit on an enemy that is already spinning is flagged harmless before the
                    // event goes out.
                    if (enemyMovement.Spinning)
                    {
                        enemy.OnEnemyHitPlayer.Harmless = true;
                    }

                    // Collisions go off first, which stops further triggers while this hit is
                    // handled and during the tumble.
                    CollisionDetectionSetActive(false);
                    enemy.SetColorToPlayerColorOnLastHit();
                    HitPlayer = true;
                    enemyMovement.Spin();
                    enemyFaces.SetHitFace();
                    // Raised last, so listeners see the harmless flag, color and hit face already
                    // set.
                    EventsManager.Raise(enemy.OnEnemyHitPlayer);
                }
            }
        }

        private void OnBecameInvisible()
        {
            // Leaving every camera's view switches collisions off; activation or ResetPhysics
            // turns them back on.
            CollisionDetectionSetActive(false);
        }

        #endregion

        #region ENEMY PHYSICS

        public void ResetPhysics()
        {
            HitPlayer = false;
            CollisionDetectionSetActive(true);
            // Clears the harmless flag so the next hit starts unflagged.
            enemy.OnEnemyHitPlayer.Harmless = false;
        }

        public bool Harmless { get; private set; }

        public void CollisionDetectionSetActive(bool flag)
        {
            rb.detectCollisions = flag;

            for (var i = 0; i < totalColliders; ++i)
            {
                col[i].enabled = flag;
            }
        }

        #endregion
    }
}
