/*
 * Places an object at one of eight fixed anchor points plus a serialized offset, and registers it
 * as a movable, non-resizable PlayerPiece of the serialized piece type. Awake records the local
 * position set in the inspector. Start can add a small debug sphere, then configures the
 * PlayerPiece, and only after that moves the transform while keeping its world z. A warning is
 * logged when the final local position differs from the one recorded in Awake.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player.Bases
{
	using Anchors = Assets.Scripts.System.Constants.Enums.Anchors;
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public abstract class PlayerAnchorBase : MonoBehaviourBase
	{
		[UsedImplicitly]
        [SerializeField]
        protected Anchors eg;

		[UsedImplicitly]
		[SerializeField]
		protected SGOPieceType Type;

		[UsedImplicitly]
		[SerializeField]
        protected Vector3 Offset;

		private Vector3 basePosition;

		private Vector3 initialLocalPosition;
		private GameObject sphereMarker;

		private PlayerPiece pp;

		[SerializeField]
		[UsedImplicitly]
		private bool debugMode = true;
		protected override void MBBAwake()
		{
			base.MBBAwake();

			// This is captured in Awake, before Start moves the transform, so the later comparison
			// shows whether the inspector placement already matched the anchor.
			initialLocalPosition = transform.localPosition;
		}

		protected override void MBBStart()
		{
			base.MBBStart();

			if (debugMode)
			{
				sphereMarker = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				sphereMarker.transform.localScale = 0.1f * Vector3.one;
				sphereMarker.transform.parent = transform;
				sphereMarker.transform.localPosition = Vector3.zero;

				sphereMarker.transform.position = new Vector3(sphereMarker.transform.position.x,
				                                              sphereMarker.transform.position.y,
				                                              transform.position.z);

				var rb = sphereMarker.AddComponent<Rigidbody>();

				rb.useGravity = false;
				// Every constraint except X position is frozen, and isKinematic keeps the body
				// from being driven by physics.
				rb.constraints = RigidbodyConstraints.FreezeAll & ~RigidbodyConstraints.FreezePositionX;
				rb.isKinematic = true;
				sphereMarker.name = "debug sphere marker";
			}

			// The PlayerPiece is configured before SetInitialPosition moves the transform.
			pp = gameObject.transform.GetOrAddComponent<PlayerPiece>();

			pp.Resizable = false;
			pp.Movable = true;
			pp.PieceType = Type;

			SetInitialPosition();
		}

		private void SetInitialPosition()
		{
			switch (eg)
			{
				case Anchors.LowerLeft:
					// The eight points lie on a rectangle's border: x is -57, 0 or 57 and y is 0,
					// 17.5 or 35, with no centre point. For example, TopRight with an Offset of
					// (1,-2,0) ends at (58,33,0).
					basePosition = new Vector3(-57, 0, 0);
				break;
				case Anchors.LowerMiddle:
					basePosition = new Vector3(0, 0, 0);
				break;
				case Anchors.LowerRight:
					basePosition = new Vector3(57, 0, 0);
				break;
				case Anchors.MiddleRight:
					basePosition = new Vector3(57, 17.5f, 0);
				break;
				case Anchors.TopRight:
					basePosition = new Vector3(57, 35, 0);
				break;
				case Anchors.TopMiddle:
					basePosition = new Vector3(0, 35, 0);
				break;
				case Anchors.TopLeft:
					basePosition = new Vector3(-57, 35, 0);
				break;
				case Anchors.MiddleLeft:
					basePosition = new Vector3(-57, 17.5f, 0);
				break;
			}

			basePosition += Offset;
			
			// The world z is read before localPosition is overwritten with basePosition, and it is
			// handed to the ZPos extension afterwards.
			var z = transform.position.z;

			transform.localPosition = basePosition;

			transform.ZPos(z);

			// This check runs after ZPos, so a difference in z also triggers the warning.
			if (initialLocalPosition != transform.localPosition)
			{
				Debug.LogWarning(
					initialLocalPosition + " != " + transform.localPosition
				                            + " \nanchor position differs from inspector position",
					gameObject);
			}
		}
	}
}
