/*
 * A pooled, spawnable power-up that rises from a random start point to the landing height, can be
 * collected by the player, and returns itself to its pool. Its behaviour runs as one reusable
 * TaskQueue built on first activation. That queue waits out the first-spawn delay and any
 * collection cooldown, shows the object, waits a random delay and until its screen is current,
 * enables the collider, eases to the final position, then repools. SetupSpawnable and
 * SetupPoolable supply InitialDelay, Pool and RePooler, which the queue and the event handlers
 * read. Collection, game start and player change all repool it, and screen events pause or resume
 * the queue.
 */
using Assets.Scripts.System;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Assets.Scripts.Player.Bases
{
	[RequireComponent(typeof(SphereCollider))]
	public abstract class PowerUpBase : MonoBehaviourBase, IPowerup, IPoolable<PowerUpBase>, ISpawnable
	{

		[UsedImplicitly]
		[SerializeField]
		private ParticleBurstController particleBurstController;

		/// <summary>
		/// Supplied by each subclass; it is copied into the collection event and picks the sound to
		/// play.
		/// </summary>
		protected abstract PowerUpTypes PowerupType { get; }

		/// <summary>
		/// Sent as PowerUpValue in the collection event.
		/// </summary>
		[Range(1, 10)]
		[SerializeField]
		[UsedImplicitly]
		private float powerupValue = 5;
		/// <summary>
		/// Each run draws its delay uniformly from half to double this value, so 4 gives a delay
		/// between 2 and 8.
		/// </summary>
		[Range(0, 10)]
		[UsedImplicitly]
		[SerializeField]
		private float initialDelayToBeginMoving = 4;
		/// <summary>
		/// Waited only when the previous run ended with the player collecting the power-up.
		/// </summary>
		[SerializeField]
		[UsedImplicitly]
		[Range(0, 5)]
		private float spawnCooldownAfterPlayingGettingPowerup = 1.2f;
		/// <summary>
		/// ActivateSpawnedObject draws the base flight duration between this and the max, and each
		/// run then stretches that base by a factor between 1.1 and 2. For example, a base of 3
		/// gives a flight of 3.3 to 6.
		/// </summary>
		[Range(0.1f, 10)]
		[SerializeField]
		[UsedImplicitly]
		private float initialMovementDurationMin = 2.5f;
		[SerializeField]
		[Range(0.1f, 20)]
		[UsedImplicitly]
		private float initialMovementDurationMax = 4;
		#region TrailParticles
		private UnityEngine.ParticleSystem trailParticles;

		private TaskQueue powerUpControlTask;

		private float delayToBeginMoving;
		private Vector3 initialPosition;
		private Vector3 finalPosition;
		private float currentMovementDuration;
		private float initialMovementDuration;

		/// <summary>
		/// The collection burst is placed this far below the power-up's position.
		/// </summary>
		private float radius = 30;

		#endregion
		[SerializeField]
		[UsedImplicitly]
		private bool spin;

		[SerializeField]
		[UsedImplicitly]
		private float spinDuration = 1;

		private OnPlayerCollectedPowerup onPlayerCollectedPowerup;

		/// <summary>
		/// The queue holds the power-up before its flight until this returns true.
		/// </summary>
		private bool CanMove
		{
			get { return IsChildOfTheCurrentScreen(); }
		}

		protected override void MBBAwake()
		{
			base.MBBAwake();
			// May be null; TrailParticlesPlay returns early in that case.
			trailParticles = transform.GetComponentInChildren<UnityEngine.ParticleSystem>();
			if (spin)
			{
				Rotate(spinDuration);
			}
		}

		private void Rotate(float duration)
		{
			// Loops a full 360° turn around z forever, one turn per duration.
			Go.to(transform,
			      duration,
			      new GoTweenConfig()
					.rotation(new Vector3(0, 0, 360), true)
					.setIterations(-1, GoLoopType.RestartFromBeginning)
				);
		}

		/// <summary>
		/// Playing is skipped while the system is still alive; stopping also clears existing
		/// particles.
		/// </summary>
		private void TrailParticlesPlay(bool flag)
		{
			if (trailParticles == null)
			{
				return;
			}

			if (flag)
			{
				if (trailParticles.IsAlive())
				{
					return;
				}

				trailParticles.Play();
			}
			else
			{
				trailParticles.Stop();
				trailParticles.Clear();
			}
		}

		#region Implementation of IPowerup

		public Transform MinLandingPoint { get; set; }
		public Transform MaxLandingPoint { get; set; }
		public Transform MinStartPoint { get; set; }
		public Transform MaxStartPoint { get; set; }

		/// <summary>
		/// Set by Reset and cleared by the queue's first step, so only the first run after a game
		/// start or player change waits InitialDelay.
		/// </summary>
		public bool FirstTimeSpawnedSinceLastGameStart { get; private set; }
		public float InitialDelay { get; private set; }
		public bool SpawnableWasSetup { get; private set; }

		public bool PoolableWasSetup { get; private set; }
		public Queue<PowerUpBase> Pool { get; private set; }
		public RePooler<PowerUpBase> RePooler { get; private set; }

		public void SetupSpawnable(float initialDelay)
		{
			InitialDelay = initialDelay;
			SpawnableWasSetup = true;
		}

		public void ActivateSpawnedObject()
		{
			// The drawn value is kept in initialMovementDuration as the base for every later run,
			// so the per-run stretch in PowerupController does not compound.
			currentMovementDuration = UnityEngine.Random.Range(initialMovementDurationMin, initialMovementDurationMax);

			initialMovementDuration = currentMovementDuration;

			TrailParticlesPlay(true);

			PowerupController();
		}

		public Action<PowerUpBase, Queue<PowerUpBase>> Repool { get; private set; }

		public void SetupPoolable(Action<PowerUpBase, Queue<PowerUpBase>> repool, Queue<PowerUpBase> pool)
		{
			Repool = repool;
			Pool = pool;
			RePooler = new RePooler<PowerUpBase>(this, gameObject, pool);
			PoolableWasSetup = true;
		}

		#endregion

		/// <summary>
		/// Prepares a new run. It pauses the queue, hides the object if it was collected, disables
		/// the collider, redraws the delay and flight duration, and picks a start point between the
		/// start bounds that lies 20 to 100 units from the current position. It then restarts the
		/// queue.
		/// </summary>
		private void PowerupController()
		{
			if (powerUpControlTask == null)
			{
				SetupThePowerUpsController();	
			}

			powerUpControlTask.PauseCurrentStep();

			// A collected power-up stays hidden until the queue's cooldown step reactivates it.
			if (playerGot)
			{
				gameObject.SetActive(false);
				TrailParticlesPlay(false);
			}

			// Clears the guard in OnTriggerEnter so this run can be collected again.
			colliding = false;

			// Stays off until the queue reaches the step that enables it, so the power-up can't be
			// collected while it waits or is off-screen.
			collider.enabled = false;

			delayToBeginMoving = UnityEngine.Random.Range(0.5f * initialDelayToBeginMoving, 2 * initialDelayToBeginMoving);
			currentMovementDuration = UnityEngine.Random.Range(1.1f, 2f) * initialMovementDuration;
			initialPosition = System.SSUtils.SSRandom.XYPointBetweenTwoPointsWithAtLeastThisDistanceFromPoint(MinStartPoint.position,
				MaxStartPoint.position,
				transform.position, UnityEngine.Random.Range(20f, 100f));

			// Only the y changes, so the flight is vertical from the start point to the landing
			// height.
			finalPosition = new Vector3(initialPosition.x, MaxLandingPoint.position.y, initialPosition.z);


			transform.position = initialPosition;
			powerUpControlTask.Restart();
		}

		/// <summary>
		/// Built once and reused through Restart. The delays waited through WaitUntil are read anew
		/// on each restart.
		/// </summary>
		private void SetupThePowerUpsController()
		{
			powerUpControlTask = new TaskQueue(QueueTypes.Reusable);

			TaskManager.AddQueue(powerUpControlTask);

			powerUpControlTask
				.WaitUntil(t => t >= (FirstTimeSpawnedSinceLastGameStart ? InitialDelay : 0))
				.Then(
					() =>
					{
						FirstTimeSpawnedSinceLastGameStart = false;
					})
				.WaitUntil(t => t >= (playerGot ? spawnCooldownAfterPlayingGettingPowerup : 0))
				.Then(
					() =>
					{
						// Clears the flag so the next run skips the cooldown unless it is
						// collected again.
						playerGot = false;
					})
				.Then(
					() =>
					{
						gameObject.SetActive(true);
					})
				.Then(
					() =>
					{
						TrailParticlesPlay(true);
					})
				.WaitUntil(t => t >= delayToBeginMoving)
				.WaitUntil(
					t =>
					{
						return CanMove;
					})
				.Then(
					() =>
					{
						collider.enabled = true;
					})//activate the collider
				.ThenWaitUntil(PowerupReachedFinalPosition)
				.Then(
					() =>
					{
						TrailParticlesPlay(false);
						// A flight that ends without collection repools with playerGot still
						// false.
						RePooler.PutBackIntoPool();
					});
		}

		private bool PowerupReachedFinalPosition(float time)
		{
			// Progress is time divided by currentMovementDuration. With a duration of 5, a time of
			// 2.5 gives 0.5, which InOutSine maps to the halfway point.
			var pos = Easer.EaseVector3(EaserEase.InOutSine, initialPosition, finalPosition, time / currentMovementDuration);

			transform.position = pos;

			// Uses Unity's approximate Vector3 equality; the step finishes once the eased position
			// reaches finalPosition.
			return pos == finalPosition;
		}

		protected override StandardEventsTypesToListen StandardEventsToListen
		{
			get
			{
				return StandardEventsTypesToListen.GameStart
				       | StandardEventsTypesToListen.PauseBegin
				       | StandardEventsTypesToListen.ScreenChange
				       | StandardEventsTypesToListen.ScreenReset;
			}
		}

		protected override void CreateEvents()
		{
			base.CreateEvents();
			onPlayerCollectedPowerup = new OnPlayerCollectedPowerup(this);
		}

		protected override void HandleEventListeners(AddOrRemove addOrRemove)
		{
			base.HandleEventListeners(addOrRemove);

			EventsManager.Listener<OnPlayerChange>(addOrRemove, OnPlayerChange);
		}

		private bool colliding;
		private bool playerGot;

		private void OnTriggerEnter(Collider otherCol)
		{
			if (!otherCol.CompareTag("Player") || otherCol.CompareTag("Bomb"))
			{
				return;
			}

			// Ignores further trigger entries in the same run; PowerupController resets the flag.
			if (colliding)
			{
				return;
			}

			colliding = true;
			collider.enabled = false;

			// A single event object, created in CreateEvents, is reused and overwritten on each
			// collection.
			onPlayerCollectedPowerup.PowerupType = PowerupType;
			onPlayerCollectedPowerup.PowerUpValue = powerupValue;
			EventsManager.Raise(onPlayerCollectedPowerup);

			// couldn't get the sound names for this power up to be saved in the prefab. ugly hack.
			switch (PowerupType)
			{
			case PowerUpTypes.Bomb:
				MasterAudio.PlaySoundAndForget("GotHealingDye");
				break;
			case PowerUpTypes.HealingDye:
				MasterAudio.PlaySoundAndForget("GotHealingDye");
				break;
			case PowerUpTypes.Shrinker:
				MasterAudio.PlaySoundAndForget("GotHealingDye");
				break;
			case PowerUpTypes.UltimateDye:
				MasterAudio.PlaySoundAndForget("GotHealingDye");
				break;
			}

			// The burst appears radius units below the power-up.
			particleBurstController.BurstAt(gameObject, transform.position - new Vector3(0, radius, 0));

			// This makes the next run hide the object and wait the cooldown.
			playerGot = true;
			TrailParticlesPlay(false);
			RePooler.PutBackIntoPool();
		}

		protected override void OnParentScreenPauseBegin()
		{
			base.OnParentScreenPauseBegin();

			powerUpControlTask.PauseCurrentStep();
		}

		protected override void OnParentScreenActivates()
		{
			base.OnParentScreenActivates();

			// A power-up sent back to its pool by a new game stays paused until it is spawned again.
			if (!Pool.Contains(this))
				powerUpControlTask.ResumeCurrentStep();
		}

		protected override void OnParentScreenDeactivates()
		{
			base.OnParentScreenDeactivates();

			powerUpControlTask.PauseCurrentStep();
		}

		private void OnPlayerChange(OnPlayerChange e)
		{
			Reset();
		}

		protected override void OnGameStart()
		{
			base.OnGameStart();

			Reset();
		}

		/// <summary>
		/// Pauses the queue, marks the next spawn as the first since the reset so it waits
		/// InitialDelay, stops the trail and repools.
		/// </summary>
		private void Reset()
		{
			powerUpControlTask.PauseCurrentStep();

			FirstTimeSpawnedSinceLastGameStart = true;

			TrailParticlesPlay(false);
			RePooler.PutBackIntoPool();
		}
	}
}
