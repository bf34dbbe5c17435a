/*
 * Runs one pooled falling enemy from spawn to reset. A spawner sets it up as poolable and
 * spawnable, then calls ActivateSpawnedObject, which places it at a random height and depth and
 * shows it. Half a second later it turns on collisions and starts the falling motion in
 * EnemyMovement. While the enemy is active, Update checks each frame whether it has left a margin
 * around the landing and start points; if so, ResetEnemy hands it back to the pool and resets the
 * sibling EnemyPhysics and EnemyMovement components. Pause screens and game over freeze or resume
 * its movement, and a player bomb sets the hit event's Harmless flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Enemy.components;
using Assets.Scripts.System;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Managers;
using EventsManager = Assets.Scripts.System.Managers.EventsManager;
using JetBrains.Annotations;
using Assets.Scripts.System.Managers.TaskManager;
using UnityEngine;
using Color = UnityEngine.Color;
using Random = UnityEngine.Random;
using SSRandom = Assets.Scripts.System.SSUtils.SSRandom;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Scripts.Enemy
{
    [UsedImplicitly]
    [RequireComponent(typeof(EnemyFaces))]
    [RequireComponent(typeof(EnemyPhysics))]
    [RequireComponent(typeof(tk2dSprite))]
    [RequireComponent(typeof(EnemyMovement))]
    public class Enemy : MonoBehaviourBase, IPoolable<Enemy>, ISpawnable
    {
        /// <summary>
        /// Serialized per prefab; in this class it is only read back through DangerLevel.
        /// </summary>
        [UsedImplicitly]
        [SerializeField]
        private float dangerLevel;

        private tk2dSprite sprite;

        /// <summary>
        /// Sprite color read once in MBBAwake; it sets the lower bound for every later gray shade.
        /// </summary>
        private Color initialColor;

        private EnemyMovement enemyMovement;

        private EnemyPhysics enemyPhysics;

        /// <summary>
        /// Cached transform read by the per-frame bounds check.
        /// </summary>
        private Transform t;

        /// <summary>
        /// True from activation until ResetEnemy; Update tests the bounds only while it is set.
        /// </summary>
        private bool isActive;

        /// <summary>
        /// Built on the first activation and restarted on every later one, so the same steps are
        /// reused rather than queued again.
        /// </summary>
        private TaskQueue enemyStarter;

        #region PROPERTIES

        public Vector3 InitialPosition { get; private set; }

        public Queue<Enemy> Pool { get; private set; }

        public RePooler<Enemy> RePooler { get; private set; }

        public float DangerLevel { get { return dangerLevel; } }

        public Transform MinLandingPoint { get; set; }

        public Transform MaxLandingPoint { get; set; }

        public Transform MinStartPoint { get; set; }

        public Transform MaxStartPoint { get; set; }

        public bool FirstTimeSpawnedSinceLastGameStart { get; private set; }

        public float InitialDelay { get; private set; }

        public bool SpawnableWasSetup { get; private set; }

        public bool PoolableWasSetup { get; private set; }

        public bool IsPaused { get; private set; }

        public Action<Enemy, Queue<Enemy>> Repool { get; private set; }

        #endregion

        /// <summary>
        /// The pool owner calls this before use. The RePooler built here is what ResetEnemy uses to
        /// return this enemy, so ResetEnemy needs this to have run first.
        /// </summary>
        public void SetupPoolable(Action<Enemy, Queue<Enemy>> repool, Queue<Enemy> pool)
        {
            Repool = repool;
            Pool = pool;
            RePooler = new RePooler<Enemy>(this, gameObject, pool);
            PoolableWasSetup = true;
        }

        /// <summary>
        /// Stores the delay and marks setup done; nothing in this class reads InitialDelay.
        /// </summary>
        public void SetupSpawnable(float initialDelay)
        {
            InitialDelay = initialDelay;
            SpawnableWasSetup = true;
        }

        public void ActivateSpawnedObject()
        {
            if (enemyStarter == null)
            {
                enemyStarter = new TaskQueue(QueueTypes.Reusable);
                // The steps run in order: place and show the enemy, wait 0.5 seconds, then enable
                // collisions and start the falling impulses. Movement therefore begins only after
                // that half second.
                enemyStarter = enemyStarter.Run(() =>
                                                    {
                                                        // The spawner has placed the enemy in its row: only its height and depth are drawn.
                                                        var start = SSRandom.Vector3(MinStartPoint.position, MaxStartPoint.position);
                                                        transform.position = new Vector3(transform.position.x, start.y, start.z);
                                                        // EnemyMovement reads this to pin the depth while
                                                        // the enemy tumbles away after a hit.
                                                        InitialPosition = transform.position;
                                                        isActive = true;
                                                        gameObject.SetActive(true);
                                                    }).ThenWaitFor(.5f).Then((() =>
                                                                                  {
                                                                                      enemyPhysics.CollisionDetectionSetActive(true);
                                                                                      enemyMovement.StartEnemyMovement();
                                                                                  }));
                TaskManager.AddQueue(enemyStarter);
            }

            // Restart runs even right after creation, so every activation starts the queue from
            // its first step.
            enemyStarter.Restart();
        }

        #region METHODS

        protected override void MBBAwake()
        {
            base.MBBAwake();

            FirstTimeSpawnedSinceLastGameStart = true;
            sprite = GetComponent<tk2dSprite>();
            initialColor = sprite.color;
            // Must come after initialColor is stored, because the shade range is derived from it.
            ColorInARandomShadingOfGray();
            t = transform;
            enemyPhysics = gameObject.GetComponent<EnemyPhysics>();
            enemyMovement = gameObject.GetComponent<EnemyMovement>();
        }

        private void Update()
        {
            ResetEnemyWhenItMovesOutsideTheGameRegion();
        }

        private void ResetEnemyWhenItMovesOutsideTheGameRegion()
        {
            // Only active enemies are tested, so one waiting in the pool stays where ResetEnemy
            // put it.
            if (isActive && EnemyIsOutsideTheGameRegion())
            {
                ResetEnemy();
            }
        }

        private bool EnemyIsOutsideTheGameRegion()
        {
            // The margins are 300 units past the landing points to the left, right and below, and
            // 500 above the upper start point. For example, with MaxStartPoint at y 800 the enemy
            // is reset once it rises above y 1300.
            var tooFarLeft = t.position.x < MinLandingPoint.position.x - 300f;
            var tooFarRight = t.position.x > MaxLandingPoint.position.x + 300f;
            var tooFarDown = t.position.y < MinLandingPoint.position.y - 300f;
            var tooFarUp = t.position.y > MaxStartPoint.position.y + 500f;

            return tooFarLeft || tooFarRight || tooFarDown || tooFarUp;
        }

        private void ColorInARandomShadingOfGray()
        {
            // The initial color property of the sprite is grayish. We use it for the value generation to keep it in the same range.
            // using initialColor.r | .g | .b in [0, 1] creates colors too whitish or too bright since we go for a random shading of gray
            var randColor = Random.Range(Mathf.Clamp(0.5f * (initialColor.r + initialColor.g + initialColor.b), 0, 1.0f), 1.0f);

            // new color with alpha 1.0!
            sprite.color = new Color(randColor, randColor, randColor, 1.0f);
        }

        public void ResetEnemy()
        {
            // Recoloring before pooling gives the next activation a new shade. The enemy is then
            // moved to a random point in the start box and marked inactive, so Update stops
            // testing it.
            ColorInARandomShadingOfGray();
            RePooler.PutBackIntoPool();
            enemyPhysics.ResetPhysics();
            enemyMovement.ResetMovement();
            transform.position = SSRandom.Vector3(MinStartPoint.position, MaxStartPoint.position);
            isActive = false;
        }

        public void SetColorToPlayerColorOnLastHit()
        {
            // A fully transparent player color is skipped, which leaves the gray shade in place.
            if (Player.Player.CurrentColor.a > 0)
            {
                sprite.color = Player.Player.CurrentColor;
            }
        }

        public void PlayEnemyHitPlayerParticleBurst()
        {
        }

        #endregion

        #region EVENTS

        protected override StandardEventsTypesToListen StandardEventsToListen { get { return StandardEventsTypesToListen.All; } }

        public OnEnemyHitPlayer OnEnemyHitPlayer { get; private set; }

        protected override void CreateEvents()
        {
            base.CreateEvents();
            // The event carries this enemy and a Harmless flag, which EnemyPhysics and the bomb
            // handler set before the event is raised.
            OnEnemyHitPlayer = new OnEnemyHitPlayer(this);
        }

        #endregion

        #region BEING NOTIFIED OF EVENTS

        protected override void HandleEventListeners(AddOrRemove addOrRemove)
        {
            base.HandleEventListeners(addOrRemove);

            EventsManager.Listener<OnPlayerBombBegin>(addOrRemove, OnPlayerBombBeginHandler);
        }

        /// <summary>
        /// During a player bomb, the next hit event goes out marked harmless. Collisions are
        /// switched back on even if a hit or leaving the view had turned them off; HitPlayer in
        /// EnemyPhysics still blocks a second hit event.
        /// </summary>
        private void OnPlayerBombBeginHandler(OnPlayerBombBegin e)
        {
            OnEnemyHitPlayer.Harmless = true;
            enemyPhysics.CollisionDetectionSetActive(true);
        }

        /// <summary>
        /// Game over stops the falling through PauseMovement while IsPaused stays false.
        /// </summary>
        protected override void OnGameOver()
        {
            base.OnGameOver();
            IsPaused = false;
            enemyMovement.PauseMovement();
        }

        protected override void OnScreenChangeHandler(OnScreenChange e)
        {
            base.OnScreenChangeHandler(e);

            // Every screen other than Pause resumes movement. StartEnemyMovement, which
            // ResumeMovement calls, does nothing for an enemy that is not active in the hierarchy.
            if (e.CurrentScreen.ScreenType == ScreenType.Pause)
            {
                IsPaused = true;
                enemyMovement.PauseMovement();
            }
            else
            {
                IsPaused = false;
                enemyMovement.ResumeMovement();
            }
        }

        #endregion
    }
}
