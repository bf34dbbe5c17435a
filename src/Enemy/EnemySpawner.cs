/*
 * Spawns enemies in evenly spaced rows on an endless timer. A reusable task queue waits the
 * initial delay on its first pass, then spawns one row of random length through the base spawner
 * and waits a random delay. Its last step calls EnemyWaveSpawnerController, which restarts the
 * same queue and so repeats the cycle. Rows are skipped at random, and the pause screen freezes or
 * resumes whichever step the queue is in.
 */
using System.Collections.Generic;
using Assets.Scripts.System;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.Managers.TaskManager;
using UnityEngine;
using Random = UnityEngine.Random;
using Assets.Scripts.System.Events.GameState;
using EventsManager = Assets.Scripts.System.Managers.EventsManager;

namespace Assets.Scripts.Enemy
{
    [UsedImplicitly]
    public class EnemySpawner : ObjectsSpawner<global::Assets.Scripts.Enemy.Enemy>
    {
        #region FIELDS

        [UsedImplicitly]
        [SerializeField]
        [Range(.5f, 5f)]
        private float initialDelay = 1f;

        [Range(0.1f, 5f)]
        [UsedImplicitly]
        [SerializeField]
        private float minSpawnDelay = 0.4f;

        [UsedImplicitly]
        [SerializeField]
        [Range(0.5f, 5f)]
        private float maxSpawnDelay = 0.5f;

        [UsedImplicitly]
        [Range(5, 8)]
        [SerializeField]
        private int minEnemiesInARow = 5;

        [SerializeField]
        [UsedImplicitly]
        [Range(8, 15)]
        private int maxEnemiesInARow = 10;

        [SerializeField]
        [UsedImplicitly]
        [Range(8, 15)]
        private int skitAtMostEveryThisManyRows = 8;

        /// <summary>
        /// Created once through MBBAwake and restarted for every cycle.
        /// </summary>
        private TaskQueue enemyWaveCreatorTask;

        /// <summary>
        /// False only until the first cycle passes the initial wait; after that, each cycle's first
        /// wait is zero.
        /// </summary>
        private bool started;

        /// <summary>
        /// Drawn each cycle between minSpawnDelay and maxSpawnDelay and read by the wait step that
        /// follows.
        /// </summary>
        private float spawnDelay;

        #endregion

        protected override void MBBAwake()
        {
            base.MBBAwake();
            transform.MakeAChildOfScreen(ScreenType.PlayArea);
            EnemyWaveSpawnerController();
        }

        #region METHODS

        private void EnemyWaveSpawnerController()
        {
            if (enemyWaveCreatorTask == null)
            {
                SetupEnemyWaveSpawnerTask();
            }

            enemyWaveCreatorTask.Restart();
        }

        private void SetupEnemyWaveSpawnerTask()
        {
            enemyWaveCreatorTask = new TaskQueue(QueueTypes.Reusable);
            enemyWaveCreatorTask
                .WaitUntil(t => t >= (started ? 0f : initialDelay))
                .Then(() => started = true)
                .Then(GenerateRowsWithRandomEnemyNumber)
                .Then(() => spawnDelay = Random.Range(minSpawnDelay, maxSpawnDelay))
                .ThenWaitUntil(t => t >= spawnDelay)
                .Then(EnemyWaveSpawnerController);

            TaskManager.AddQueue(enemyWaveCreatorTask);

            enemyWaveCreatorTask.Start();
        }

        private void GenerateRowsWithRandomEnemyNumber()
        {
            // Integer Random.Range excludes its upper bound, so with the default 8 a row is
            // skipped only when 0 is drawn, one cycle in eight on average.
            if (Random.Range(0, skitAtMostEveryThisManyRows) == 0)
            {
                return;
            }

            // Row length is also an integer draw with an excluded upper bound: 5 to 9 enemies with
            // the defaults, never maxEnemiesInARow itself.
            EvenlySpaceThisEnemyRow(GetEnemyRow(Random.Range(minEnemiesInARow, maxEnemiesInARow)), SizesAndOffsets.MaxCoordinateX);
        }

        /// <summary>
        /// Spreads a list of Enemy across the totalSpace so they are the same distance apart
        /// </summary>
        public void EvenlySpaceThisEnemyRow(List<global::Assets.Scripts.Enemy.Enemy> enemyRow, float totalSpace)
        {
            // Every enemy is treated as being as wide as the first. The gaps at the left, between
            // enemies and at the right are all equal, and x is each enemy's centre. Example: 4
            // enemies of width 50 over 1000 give gaps of (1000 - 200) / 5 = 160 and a step of 210,
            // so the centres are 185, 395, 605 and 815. An empty row skips the loop.
            for (var i = 0; i < enemyRow.Count; ++i)
            {
                var enemyWidth = enemyRow[0].renderer.bounds.size.x;
                var numberOfSpaces = enemyRow.Count + 1;
                var totalEnemyWidth = enemyRow.Count * enemyWidth;
                var spaceBetweenEnemies = (1f / numberOfSpaces) * (totalSpace - totalEnemyWidth) + enemyWidth;
                var xPos = spaceBetweenEnemies * (i + 1) - (0.5f * enemyWidth);
                // Only x changes here. Enemy.ActivateSpawnedObject later redraws y and z but keeps
                // this x.
                var yPos = enemyRow[i].transform.localPosition.y;
                var zPos = enemyRow[i].transform.localPosition.z;

                enemyRow[i].transform.localPosition = new Vector3(xPos, yPos, zPos);
            }
        }

        private List<global::Assets.Scripts.Enemy.Enemy> SpawnRow(int length)
        {
            return SpawnWave(length);
        }

        private List<global::Assets.Scripts.Enemy.Enemy> GetEnemyRow(int rowLength)
        {
            return SpawnRow(rowLength);
        }

        protected override void OnScreenChangeHandler(OnScreenChange e)
        {
            base.OnScreenChangeHandler(e);

            // Every screen except Pause resumes the current step.
            if (e.CurrentScreen.ScreenType == ScreenType.Pause)
            {
                enemyWaveCreatorTask.PauseCurrentStep();
            }
            else
            {
                enemyWaveCreatorTask.ResumeCurrentStep();
            }
        }

        #endregion
    }
}
