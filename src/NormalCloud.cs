/*
 * Moves a pooled cloud on repeated trips from a random start point to a random landing point, and
 * sometimes fades its sprite toward a random color along the way. The nested CloudController owns
 * one reusable TaskQueue whose last step calls back into Controller(), so each finished trip sets
 * up and restarts the next one. Screen activation and deactivation flip CloudCanMove and resume or
 * pause the queue's current step. A screen reset repools the cloud and restarts it with its
 * original duration and color.
 */
using Assets.Scripts.Screens.Objects.Bases;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Managers.TaskManager;
using Assets.Scripts.System.SSUtils;
using JetBrains.Annotations;
using UnityEngine;

[UsedImplicitly]
public sealed class NormalCloud : Cloud {
	[UsedImplicitly] [SerializeField] [Range(0.5f, 5)]
	private float minMovementDuration = 2f;

	[UsedImplicitly] [SerializeField] [Range(2, 10)]
	private float maxMovementDuration = 2.5f;

	private CloudController controller;

	/// <summary>
	/// Built on first access, so the sprite lookup, starting duration and task queue are created
	/// once per cloud and reused across activations.
	/// </summary>
	private CloudController Controller {
		get { return controller ?? (controller = new CloudController(this)); }
	}

	protected override void ActivateCloud() {
		gameObject.SetActive(true);
		// Reset zeroes the trip count, so the first trip after activation reuses the endpoints
		// already stored instead of drawing new ones.
		Controller.Reset();
	}

	private void ResetCloud() {
		RePooler.PutBackIntoPool();
		Controller.Reset();
	}

	#region MonoBehaviourBase+

	protected override StandardEventsTypesToListen StandardEventsToListen {
		get { return StandardEventsTypesToListen.ScreenChange | StandardEventsTypesToListen.ScreenReset; }
	}


	protected override void OnParentScreenActivates() {
		base.OnParentScreenActivates();
		CloudCanMove = true;
		Controller.Resume();
	}

	protected override void OnParentScreenDeactivates() {
		base.OnParentScreenDeactivates();
		CloudCanMove = false;
		Controller.Pause();
	}

	protected override void OnParentScreenReset() {
		base.OnParentScreenReset();
		// Set before the reset so the next trip skips InitialDelay; the task clears the flag again
		// once that wait has passed.
		FirstTimeSpawnedSinceLastGameStart = true;
		ResetCloud();
	}

	#endregion

	#region Helper Classes

	private class CloudController {
		private TaskQueue cloudControlTask;
		private readonly NormalCloud cloud;
		private readonly tk2dSprite sprite;
		private readonly float movementDurationAtTheBeginning;
		private readonly Color colorAtTheBeginning;

		private Vector3 initialPosition;
		private Vector3 finalPosition;

		private Color initialColor;
		private Color finalColor;

		private bool coloredCloud;

		private int appearances;

		public CloudController(NormalCloud cloud) {
			this.cloud = cloud;
			sprite = cloud.gameObject.GetComponent<tk2dSprite>();
			colorAtTheBeginning = sprite.color;
			movementDurationAtTheBeginning = Random.Range(cloud.minMovementDuration, cloud.maxMovementDuration);
			cloud.MovementDuration = movementDurationAtTheBeginning;
			// The first trip's endpoints are picked here too; Controller picks new ones from the second.
			SetupInitialPosition();
			SetupFinalPosition();
			SetupTheCloudControlTask();
		}

		private void Controller() {
			appearances++;
			// From the second trip on, the duration shrinks, and new endpoints and a new color
			// choice are drawn.
			if (appearances > 1) {
				SetMovementDuration();
				SetupInitialPosition();
				SetupFinalPosition();
				MakeSureInitialAndFinalPositionsDiffer();
				SetupColor();
			}
			cloud.transform.position = initialPosition;
			// A cloud whose screen is not current waits at its start point until
			// OnParentScreenActivates sets this flag.
			cloud.CloudCanMove = cloud.IsChildOfTheCurrentScreen();
			cloudControlTask.Restart();
		}

		private void SetupColor() {
			sprite.color = colorAtTheBeginning;
			coloredCloud = SSRandom.ZeroOrOne() == 0;
			if (coloredCloud) {
				finalColor = SSRandom.RandomColor();
				initialColor = sprite.color;
			}
		}

		private void MakeSureInitialAndFinalPositionsDiffer() {
			if (finalPosition == initialPosition) {
				finalPosition *= 2;
			}
		}

		private void SetupFinalPosition() {
			finalPosition = SSRandom.XYPointBetweenTwoPoints(cloud.MinLandingPoint.position,
				cloud.MaxLandingPoint.position);
		}

		private void SetupInitialPosition() {
			initialPosition = SSRandom.XYPointBetweenTwoPoints(cloud.MinStartPoint.position,
				cloud.MaxStartPoint.position);
			// Only z is jittered, within one unit of the sampled point's depth: a z of 5 gives a
			// depth between 4 and 6.
			initialPosition = new Vector3(initialPosition.x, initialPosition.y,
				Random.Range(initialPosition.z - 1, initialPosition.z + 1));
		}

		private void SetupTheCloudControlTask() {
			cloudControlTask = new TaskQueue(QueueTypes.Reusable);
			TaskManager.AddQueue(cloudControlTask);
			// Each trip first waits for the delay, which is skipped on the first spawn since the
			// last game start, and then clears that flag. It waits until the cloud may move, then
			// eases the position using t / MovementDuration as progress until it lands exactly on
			// finalPosition. Finally it calls Controller to start the next trip.
			cloudControlTask
				.WaitUntil(t => t >= (cloud.FirstTimeSpawnedSinceLastGameStart ? 0 : cloud.InitialDelay))
				.Then(() => cloud.FirstTimeSpawnedSinceLastGameStart = false)
				.WaitUntil(t => cloud.CloudCanMove)
				.ThenWaitUntil(t => {
					var position = Easer.EaseVector3(EaserEase.Linear, initialPosition, finalPosition,
						t / cloud.MovementDuration);
					cloud.transform.position = position;

					if (coloredCloud) {
						var t2 = t / cloud.MovementDuration;
						sprite.color = Easer.EaseColor(EaserEase.CloudColorTransition, initialColor, finalColor, t2);
						// Once the tint reaches finalColor, coloredCloud turns false and the color
						// is no longer updated for this trip.
						coloredCloud = sprite.color != finalColor;
					}

					return position == finalPosition;
				})
				.Then(Controller);
		}

		private void SetMovementDuration() {
			// Each new trip takes 0.6 to 0.8 times as long, clamped to the serialized range; with
			// the defaults, 2.4 × 0.7 = 1.68 clamps up to 2.
			cloud.MovementDuration = Mathf.Clamp(cloud.MovementDuration*Random.Range(0.6f, 0.8f),
				cloud.minMovementDuration, cloud.maxMovementDuration);
			if (Mathf.Approximately(cloud.MovementDuration, 0)) {
				cloud.MovementDuration = movementDurationAtTheBeginning;
			}
		}

		public void Reset() {
			appearances = 0;
			sprite.color = colorAtTheBeginning;
			cloud.MovementDuration = movementDurationAtTheBeginning;
			Controller();
		}

		public void Pause() {
			cloudControlTask.PauseCurrentStep();
		}

		public void Resume() {
			cloudControlTask.ResumeCurrentStep();
		}
	}

	#endregion
}
