/*
 * Moves every child BorderStar around a loop of eight PlayerAnchor points, with each star spinning
 * continuously. On Start, the stars are gathered in name order, the object registers as a relative
 * PlayerPiece, the anchors are arranged into a ring rotated by initialAnchor, and nodes maps each
 * step to a ring slot according to direction. Each star gets its own reusable TaskQueue of eight
 * linear legs, each lasting movementDuration, and the final step restarts that same queue, so the
 * loop never ends. Every star follows the same anchor sequence.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player
{
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
	public sealed class BorderStars : MonoBehaviourBase
	{
		[SerializeField]
		[UsedImplicitly]
		private Directions direction;

		/// <summary>
		/// Read only by SetupAnchorNodes, where it picks the sign used to build nodes.
		/// </summary>
		private enum Directions
		{
			CCW,//0
			CW,//1
		}

		[SerializeField]
		[UsedImplicitly]
		private System.Constants.Enums.Anchors initialAnchor;

		/// <summary>
		/// The length of each leg; the legs scale their time by 1/movementDuration, so a value of 2
		/// finishes half a leg after 1 unit of time.
		/// </summary>
		[Range(.1f, 5)]
		[UsedImplicitly]
		[SerializeField]
		private float movementDuration = 1;
		[UsedImplicitly]
		[SerializeField]
		private PlayerAnchor lowerLeftAnchor;
		[UsedImplicitly]
		[SerializeField]
		private PlayerAnchor lowerMiddleAnchor;
		[SerializeField]
		[UsedImplicitly]
		private PlayerAnchor lowerRightAnchor;
		[SerializeField]
		[UsedImplicitly]
		private PlayerAnchor middleRightAnchor;
		[UsedImplicitly]
		[SerializeField]
		private PlayerAnchor topRightAnchor;
		[SerializeField]
		[UsedImplicitly]
		private PlayerAnchor topMiddleAnchor;
		[SerializeField]
		[UsedImplicitly]
		private PlayerAnchor topLeftAnchor;
		[UsedImplicitly]
		[SerializeField]
		private PlayerAnchor middleLeftAnchor;

		/// <summary>
		/// Sorted by name, so a star's index follows its name order.
		/// </summary>
		private List<BorderStar> borderStars;

		private PlayerPiece pp;

		/// <summary>
		/// The ring of eight anchor transforms; slot 0 always holds the anchor chosen by
		/// initialAnchor.
		/// </summary>
		private Transform[] anchors;
		/// <summary>
		/// Maps a step number, 0 to 7, to a slot in anchors.
		/// </summary>
		private int[] nodes;

		private TaskQueue[] starMoverQueue;


		private int totalBorderStars;

		protected override void MBBStart()
		{
			base.MBBStart();

			borderStars = GetComponentsInChildren<BorderStar>().OrderBy(x => x.name).ToList();
			totalBorderStars = borderStars.Count;
			starMoverQueue = new TaskQueue[totalBorderStars];
			BeginStarsMovement();
		}

		private void BeginStarsMovement()
		{
			SetupPlayerPiece();
			SetupAnchors();
			for (int i = 0; i < totalBorderStars; i++)
				BeginStarMovement(i);
		}

		/// <summary>
		/// The first call builds and starts the queue; later calls restart it, and each queue's
		/// last step calls this to repeat its loop.
		/// </summary>
		private void BeginStarMovement(int starIndex)
		{
			if (starMoverQueue[starIndex] == null)
			{
				SetupStarMover(starIndex);
				return;
			}

			starMoverQueue[starIndex].Restart();
		}

		/// <summary>
		/// As in BeginStarMovement, a missing queue is built and started rather than paused.
		/// </summary>
		private void PauseStarMovement(int starIndex)
		{
			if (starMoverQueue[starIndex] == null)
			{
				SetupStarMover(starIndex);
				return;
			}

			starMoverQueue[starIndex].PauseCurrentStep();
		}

		
		private void SetupStarMover(int starIndex)
		{
			starMoverQueue[starIndex] = new TaskQueue(QueueTypes.Reusable);

			// The spin lasts one unit per turn, independent of movementDuration.
			RotateStar(starIndex, 1);

			var timeScale = 1/movementDuration;
			starMoverQueue[starIndex] = starMoverQueue[starIndex]
				                         .ThenWaitUntil(t =>
				                         {
					                         borderStars[starIndex].MoveTo
						                         (Easer.EaseVector3
							          (EaserEase.Linear,
							           AnchorPosition(0),
							           AnchorPosition(1), timeScale * t));
					                         
					                         // A leg ends when the star reaches the next anchor
					                         // under Unity's approximate Vector3 equality. Anchor
					                         // positions are read again on every evaluation, so a
					                         // star follows anchors that move.
					                         return borderStars[starIndex].transform.position == AnchorPosition(1);
				                         })
										 .ThenWaitUntil(t =>
				                         {
											 borderStars[starIndex].MoveTo
												 (Easer.EaseVector3
												  (EaserEase.Linear,
												   AnchorPosition(1),
												   AnchorPosition(2), timeScale * t));

					                         return borderStars[starIndex].transform.position == AnchorPosition(2);
				                         })
										 .ThenWaitUntil(t =>
				                         {
											 borderStars[starIndex].MoveTo
												 (Easer.EaseVector3
												  (EaserEase.Linear,
												   AnchorPosition(2),
												   AnchorPosition(3), timeScale * t));

					                         return borderStars[starIndex].transform.position == AnchorPosition(3);
				                         })
										 .ThenWaitUntil(t =>
				                         {
											 borderStars[starIndex].MoveTo
												 (Easer.EaseVector3
												  (EaserEase.Linear,
												   AnchorPosition(3),
												   AnchorPosition(4), timeScale * t));

					                         return borderStars[starIndex].transform.position == AnchorPosition(4);
				                         })
										 .ThenWaitUntil(t =>
				                         {
											 borderStars[starIndex].MoveTo
												 (Easer.EaseVector3
												  (EaserEase.Linear,
												   AnchorPosition(4),
												   AnchorPosition(5), timeScale * t));

					                         return borderStars[starIndex].transform.position == AnchorPosition(5);
				                         })
										 .ThenWaitUntil(t =>
				                         {
											 borderStars[starIndex].MoveTo
												 (Easer.EaseVector3
												  (EaserEase.Linear,
												   AnchorPosition(5),
												   AnchorPosition(6), timeScale * t));

					                         return borderStars[starIndex].transform.position == AnchorPosition(6);
				                         })
										 .ThenWaitUntil(t =>
				                         {
											 borderStars[starIndex].MoveTo
												 (Easer.EaseVector3
												  (EaserEase.Linear,
												   AnchorPosition(6),
												   AnchorPosition(7), timeScale * t));

					                         return borderStars[starIndex].transform.position == AnchorPosition(7);
				                         })
				                         .ThenWaitUntil(t =>
				                         {
					                         borderStars[starIndex].MoveTo
						                         (Easer.EaseVector3
							          (EaserEase.Linear,
							           AnchorPosition(7),
							           AnchorPosition(0), timeScale * t));

					                         return borderStars[starIndex].transform.position == AnchorPosition(0);
				                         })
				                         .Then(() => BeginStarMovement(starIndex));

			// The queue is registered with TaskManager before it is started.
			TaskManager.AddQueue(starMoverQueue[starIndex]);

			starMoverQueue[starIndex].Start();
		}

		private Vector3 AnchorPosition(int anchorIndex)
		{
			return anchors[nodes[anchorIndex]].position;
		}

		private void RotateStar(int starIndex, float duration)
		{
				Go.to(borderStars[starIndex].transform,
					  duration,
					  new GoTweenConfig()
						.rotation(new Vector3(0, 0, 360), true)
						.setIterations(-1, GoLoopType.RestartFromBeginning));
		}



		private void SetupPlayerPiece()
		{
			pp = gameObject.transform.GetOrAddComponent<PlayerPiece>();

			pp.Resizable = false;
			pp.Movable = true;
			pp.PieceType = SGOPieceType.Relative;
			pp.LocalPositionOffset = new Vector3(0,6,0);
		}

		private void SetupAnchors()
		{
			anchors = new Transform[8];
			// Rotates the ring so that the initialAnchor lands in slot 0. For example, TopLeft
			// gives 2, which puts topLeftAnchor at (6+2)%8=0, middleLeftAnchor at 1 and
			// lowerLeftAnchor at 2.
			int anchorStartsAt = 0;

			switch (initialAnchor)
			{
				case System.Constants.Enums.Anchors.LowerLeft:
					anchorStartsAt = 0;
				break;
				case System.Constants.Enums.Anchors.MiddleLeft:
					anchorStartsAt = 1;
				break;
				case System.Constants.Enums.Anchors.TopLeft:
					anchorStartsAt = 2;
				break;
				case System.Constants.Enums.Anchors.TopMiddle:
					anchorStartsAt = 3;
				break;
				case System.Constants.Enums.Anchors.TopRight:
					anchorStartsAt = 4;
				break;
				case System.Constants.Enums.Anchors.MiddleRight:
					anchorStartsAt = 5;
				break;
				case System.Constants.Enums.Anchors.LowerRight:
					anchorStartsAt = 6;
				break;
				case System.Constants.Enums.Anchors.LowerMiddle:
					anchorStartsAt = 7;
				break;
				default:
					Debug.LogError("invalid anchor. destroying...");
					// Destroy takes effect after the current frame, so the rest of setup still
					// runs with anchorStartsAt at 0.
					Destroy(this);
				break;
			}

			var length = anchors.Length;
			// Moving up through the slots goes along the bottom to the right, up the right side,
			// left along the top and down the left side.
			anchors[(0 + anchorStartsAt) % length] = lowerLeftAnchor.transform;
			anchors[(1 + anchorStartsAt) % length] = lowerMiddleAnchor.transform;
			anchors[(2 + anchorStartsAt) % length] = lowerRightAnchor.transform;
			anchors[(3 + anchorStartsAt) % length] = middleRightAnchor.transform;
			anchors[(4 + anchorStartsAt) % length] = topRightAnchor.transform;
			anchors[(5 + anchorStartsAt) % length] = topMiddleAnchor.transform;
			anchors[(6 + anchorStartsAt) % length] = topLeftAnchor.transform;
			anchors[(7 + anchorStartsAt) % length] = middleLeftAnchor.transform;

			SetupAnchorNodes();
		}

		private void SetupAnchorNodes()
		{
			var a = direction == Directions.CCW ? -1 : 1;
			nodes = new int[8];

			for (int i = 0; i < nodes.Length; i++)
			{
				// For CCW, a is -1, so nodes[i] is (i+8)%8 and the order is 0,1,…,7, which is
				// ascending around the ring. For CW, a is 1, so (8-i)%8 gives 0,7,6,…,1, the
				// reverse order. Both start at slot 0.
				nodes[i] = Mathf.Abs(i - nodes.Length * a) % nodes.Length;
			}
		}
	}
}
