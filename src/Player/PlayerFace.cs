/*
 * Shows and places the player's visual parts. Each PlayerFace sprite turns its renderer on only
 * when its size and mood match the state carried by PlayerOnMoodChange; it reads that size and
 * mood from the hierarchy in Awake. Each PlayerPiece recomputes its local position and scale from
 * values captured in Awake whenever PlayerOnMove or PlayerOnResize arrives. Both subscribe in
 * HandleEventListeners rather than through standard events. The remaining types add no members,
 * and two of them inherit colour-based visibility.
 */
namespace Assets.Scripts.Player
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Diagnostics.CodeAnalysis;
	using global::System.Linq;
	using Assets.Scripts.System.Bases;
    using Assets.Scripts.System.Events.Player;
    using Assets.Scripts.System.Managers;
    using JetBrains.Annotations;
    using UnityEngine;

    [RequireComponent(typeof(tk2dSprite))]
    public sealed class PlayerFace : MonoBehaviourBase
    {
        /// <summary>
        /// Mood this sprite depicts, taken from the parent's name; it stays at the enum default if
        /// that name matches no case in Awake.
        /// </summary>
        private Assets.Scripts.System.Constants.Enums.PlayerStates faceType;

        /// <summary>
        /// Size this sprite depicts, taken from this object's own name; it must equal playerSize
        /// for the sprite to show.
        /// </summary>
        private Assets.Scripts.System.Constants.Enums.PlayerSizes faceSize;

        private tk2dSprite sprite;

        /// <summary>
        /// Player mood and size copied from each PlayerOnMoodChange; before the first one arrives
        /// they hold enum defaults and the renderer is left untouched.
        /// </summary>
        private Assets.Scripts.System.Constants.Enums.PlayerStates playerState;

        private Assets.Scripts.System.Constants.Enums.PlayerSizes playerSize;

        private string spriteNamePlayerColor;

        /// <summary>
        /// Size suffix for the sprite name; if this object is not named Full, Half or Quarter it
        /// stays null, which concatenates as empty text.
        /// </summary>
        private string spriteNamePlayerSize;

        private string parentName;

        [SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")]
        protected override void MBBAwake()
        {
            base.MBBAwake();

            // Goes up two levels and takes the first PlayerColorMarker found under the
            // grandparent, so the colour depends on that ancestor's subtree rather than on this
            // object.
            this.spriteNamePlayerColor =
                    transform.parent.parent.GetComponentInChildren<PlayerColorMarker>().Playercolor
                            .ToString();

            switch (name)
            {
                case "Full":
                    this.faceSize = Assets.Scripts.System.Constants.Enums.PlayerSizes.Full;
                    this.spriteNamePlayerSize = "100";
                    break;
                case "Half":
                    this.faceSize = Assets.Scripts.System.Constants.Enums.PlayerSizes.Half;
                    this.spriteNamePlayerSize = "50";
                    break;
                case "Quarter":
                    this.faceSize = Assets.Scripts.System.Constants.Enums.PlayerSizes.Quarter;
                    this.spriteNamePlayerSize = "25";
                    break;
            }

            this.parentName = transform.parent.name;

            switch (this.parentName)
            {
                case "Boost":
                    this.faceType = Assets.Scripts.System.Constants.Enums.PlayerStates.Boost;
                    break;
                case "Dead":
                    this.faceType = Assets.Scripts.System.Constants.Enums.PlayerStates.Dead;
                    break;
                case "Happy":
                    this.faceType = Assets.Scripts.System.Constants.Enums.PlayerStates.Happy;
                    break;
                case "Hit":
                    this.faceType = Assets.Scripts.System.Constants.Enums.PlayerStates.Hit;
                    break;
                case "Normal":
                    this.faceType = Assets.Scripts.System.Constants.Enums.PlayerStates.Normal;
                    break;
                case "Sad":
                    this.faceType = Assets.Scripts.System.Constants.Enums.PlayerStates.Sad;
                    break;
                case "UltimateHappy":
                    this.faceType =
                            Assets.Scripts.System.Constants.Enums.PlayerStates
                                    .UltimateHappy;
                    break;
            }

            this.sprite = GetComponent<tk2dSprite>();

            // For a parent named Sad and an object named Quarter, the name is Player, then the
            // colour text, then _SadFace_25p; the parent's name is reused verbatim.
            this.sprite.SetSprite(
                    "Player" + this.spriteNamePlayerColor + "_" + this.parentName + "Face_" +
                    this.spriteNamePlayerSize + "p");
        }

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get { return StandardEventsTypesToListen.None; }
        }

        protected override bool RemoveEventListenersWhenDisabling
        {
            get { return true; }
        }

        /// <summary>
        /// The same handler is passed for both Add and Remove, so removal matches the earlier
        /// subscription.
        /// </summary>
        protected override void HandleEventListeners(
                Assets.Scripts.System.Constants.Enums.AddOrRemove addOrRemove)
        {
            base.HandleEventListeners(addOrRemove);

            EventsManager.Listener<PlayerOnMoodChange>(
                    addOrRemove, PlayerOnMoodChangeHandler);
        }

        /// <summary>
        /// Only the renderer is toggled, not the GameObject, so this component stays enabled and
        /// keeps hearing mood changes while hidden.
        /// </summary>
        private void PlayerOnMoodChangeHandler(PlayerOnMoodChange e)
        {
            this.playerState = e.Sender.Player.CurrentPlayerState;
            this.playerSize = e.Sender.Player.CurrentPlayerSize;
            ActivateThisRendererIfCorrectFace();
        }

        private void ActivateThisRendererIfCorrectFace()
        {
            gameObject.renderer.enabled = ThisIsTheCorrectFace();
        }

        /// <summary>
        /// Shows only on an exact size match and when faceType equals the masked flag; since (F
        /// &amp; t) == t holds only when every bit of t lies in F, the type must fall within the
        /// one flag picked by priority.
        /// </summary>
        private bool ThisIsTheCorrectFace()
        {
            return this.faceSize == this.playerSize &&
                   (this.faceType ==
                    CorrectFaceTypeForThisPlayerState());
        }

        /// <summary>
        /// True when every bit of state is set in playerState, so combined moods are tested flag by
        /// flag.
        /// </summary>
        private bool PlayerStateHas(Assets.Scripts.System.Constants.Enums.PlayerStates state)
        {
            return (this.playerState & state) == state;
        }

        /// <summary>
        /// Picks one flag by fixed priority Dead, Boost, Hit, Sad, UltimateHappy, Happy, with
        /// Normal as fallback, and masks it with this face's type. Example: with Hit and Sad both
        /// set, Hit wins; the Hit face gets Hit back and shows, while the Sad face gets Hit &amp;
        /// Sad, which equals Sad only if Sad's bits lie inside Hit.
        /// </summary>
        private Assets.Scripts.System.Constants.Enums.PlayerStates
                CorrectFaceTypeForThisPlayerState()
        {
            Assets.Scripts.System.Constants.Enums.PlayerStates playerStates;

            if (PlayerStateHas(Assets.Scripts.System.Constants.Enums.PlayerStates.Dead))
            {
                playerStates = Assets.Scripts.System.Constants.Enums.PlayerStates.Dead &
                               this.faceType;
            }

            else if (PlayerStateHas(Assets.Scripts.System.Constants.Enums.PlayerStates.Boost))
            {
                playerStates = Assets.Scripts.System.Constants.Enums.PlayerStates.Boost &
                               this.faceType;
            }

            else if (PlayerStateHas(Assets.Scripts.System.Constants.Enums.PlayerStates.Hit))
            {
                playerStates = Assets.Scripts.System.Constants.Enums.PlayerStates.Hit &
                               this.faceType;
            }

            else if (PlayerStateHas(Assets.Scripts.System.Constants.Enums.PlayerStates.Sad))
            {
                playerStates = Assets.Scripts.System.Constants.Enums.PlayerStates.Sad &
                               this.faceType;
            }

            else if (PlayerStateHas(Assets.Scripts.System.Constants.Enums.PlayerStates.UltimateHappy))
            {
                playerStates =
                        Assets.Scripts.System.Constants.Enums.PlayerStates.UltimateHappy &
                        this.faceType;
            }

            else if (PlayerStateHas(Assets.Scripts.System.Constants.Enums.PlayerStates.Happy))
            {
                playerStates = Assets.Scripts.System.Constants.Enums.PlayerStates.Happy &
                               this.faceType;
            }

            else
            {
                // Normal is never tested; it is chosen whenever none of the flags above is set.
                playerStates = Assets.Scripts.System.Constants.Enums.PlayerStates.Normal &
                               this.faceType;
            }

            return playerStates;
        }
    }

    /// <summary>
    /// Adds no members; its visibility by player colour comes from PlayerColorDependingGameObject.
    /// </summary>
    public sealed class PlayerFacesRootGameObject :
            Assets.Scripts.Player.Powerups.PlayerColorDependingGameObject
    {
    }

    /// <summary>
    /// Likewise adds no members over PlayerColorDependingGameObject.
    /// </summary>
    public sealed class PlayerMainGameObject :
            Assets.Scripts.Player.Powerups.PlayerColorDependingGameObject
    {
    }

    /// <summary>
    /// Moves and scales one part of the player from its Awake-time transform plus inspector
    /// offsets; PieceType chooses which player events it follows and how.
    /// </summary>
    public sealed class PlayerPiece : MonoBehaviourBase
    {
        /// <summary>
        /// Relative follows moves and resizes using the player's scale; Absolute follows moves only
        /// and ignores scale; any other value subscribes to nothing.
        /// </summary>
        [UsedImplicitly, SerializeField] private Assets.Scripts.System.Constants.Enums.SGOPieceType pieceType;

        [UsedImplicitly, SerializeField] private bool debugMode;

        [SerializeField, UsedImplicitly] private bool resizable = true;

        /// <summary>
        /// Per-axis multipliers applied to the player's scale and position before use; a zero on an
        /// axis makes that axis ignore the player.
        /// </summary>
        [UsedImplicitly, SerializeField] private Vector3 scalingWeight = Vector3.one;

        [SerializeField, UsedImplicitly] private Vector3 localScaleOffset = Vector3.zero;

        [UsedImplicitly, SerializeField] private bool movable = true;

        [UsedImplicitly, SerializeField] private Vector3 movingWeight = Vector3.one;

        [SerializeField, UsedImplicitly] private Vector3 localPositionOffset = Vector3.zero;

        public bool Resizable
        {
            get { return this.resizable; }
            set { this.resizable = value; }
        }

        public bool Movable
        {
            get { return this.movable; }
            set { this.movable = value; }
        }

        /// <summary>
        /// Add and Remove each choose events from the current value, so changing it between them
        /// makes removal target a different set.
        /// </summary>
        public Assets.Scripts.System.Constants.Enums.SGOPieceType PieceType
        {
            get { return this.pieceType; }
            set { this.pieceType = value; }
        }

        public Vector3 BaseLocalPosition { get; private set; }

        public Vector3 BaseLocalScale { get; private set; }

        public Vector3 LocalScaleOffset
        {
            get { return this.localScaleOffset; }
            set { this.localScaleOffset = value; }
        }

        public Vector3 LocalPositionOffset
        {
            get { return this.localPositionOffset; }
            set { this.localPositionOffset = value; }
        }

        /// <summary>
        /// Captured once; every update starts from these bases plus offsets, never from the current
        /// transform, so repeated events do not accumulate.
        /// </summary>
        protected override void MBBAwake()
        {
            base.MBBAwake();

            BaseLocalPosition = transform.localPosition;
            BaseLocalScale = transform.localScale;
        }

        protected override void MBBStart()
        {
            base.MBBStart();

            // In debug mode a piece with another PlayerPiece on the same object or on a child logs
            // an error and quits the application.
            if (this.debugMode)
            {
                // GetComponentsInChildren returns this transform and inactive descendants too; the
                // filter drops this transform, and each offending descendant logs its own error.
                foreach (Transform child in transform.GetComponentsInChildren<Transform>(true)
                        .Where(child => child != transform && child.GetComponent<PlayerPiece>() != null))
                {
                    Debug.LogError(
                            "TROUBLE in THE PARADISE. TOO MANY PLAYER PIECES " + child +
                            " is child of the player piece " + gameObject.name +
                            " but it also has a player piece!",
                            gameObject);
                    Application.Quit();
                }

                // Covers a second PlayerPiece on this same object, which the loop above skips.
                if (GetComponents<PlayerPiece>().Length > 1)
                {
                    Debug.LogError(
                            "TROUBLE in THE PARADISE. TOO MANY PLAYER PIECES IN " +
                            gameObject.name,
                            gameObject);
                    Application.Quit();
                }
            }
        }

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get { return StandardEventsTypesToListen.None; }
        }

        protected override void HandleEventListeners(
                Assets.Scripts.System.Constants.Enums.AddOrRemove addOrRemove)
        {
            base.HandleEventListeners(addOrRemove);

            switch (PieceType)
            {
                case Assets.Scripts.System.Constants.Enums.SGOPieceType.Relative:
                    EventsManager.Listener<PlayerOnResize>(addOrRemove, PlayerOnResizeHandler);
                    EventsManager.Listener<PlayerOnMove>(addOrRemove, PlayerOnMoveHandler);
                    break;
                case Assets.Scripts.System.Constants.Enums.SGOPieceType.Absolute:
                    EventsManager.Listener<PlayerOnMove>(addOrRemove, PlayerOnMoveHandler);
                    break;
            }
        }

        private void PlayerOnMoveHandler(PlayerOnMove e)
        {
            if (!Movable) return;

            switch (this.pieceType)
            {
                case Assets.Scripts.System.Constants.Enums.SGOPieceType.Relative:
                    transform.localPosition = UpdatedLocalPosition(e.PlayerTransform);
                    break;
                case Assets.Scripts.System.Constants.Enums.SGOPieceType.Absolute:
                    transform.localPosition = UpdatedLocalPositionIgnoringScale(e.PlayerTransform);
                    break;
            }
        }

        private void PlayerOnResizeHandler(PlayerOnResize e)
        {
            if (Resizable)
            {
                transform.localScale = UpdatedLocalScale(e.PlayerTransform);
            }

            // A Relative piece is repositioned here even when Movable is false, since its position
            // formula uses the player's scale.
            if (this.pieceType == Assets.Scripts.System.Constants.Enums.SGOPieceType.Relative)
            {
                transform.localPosition = UpdatedLocalPosition(e.PlayerTransform);
            }
        }

        /// <summary>
        /// Passes base position plus offset, the weighted player scale and the weighted player
        /// position to RelativeVector.LocalPosition, which combines them.
        /// </summary>
        private Vector3 UpdatedLocalPosition(Transform playerTransform)
        {
            Vector3 playerWeightedScaleConsideration = WeightedVector(
                    playerTransform.localScale,
                    this.scalingWeight);
            Vector3 playerWeightedLocalPositionConsideration =
                    WeightedVector(playerTransform.localPosition, this.movingWeight);

            return Assets.Scripts.System.SSUtils.SSVectorUtils.RelativeVector.LocalPosition(
                    BaseLocalPosition +
                    LocalPositionOffset,
                    playerWeightedScaleConsideration,
                    playerWeightedLocalPositionConsideration);
        }

        /// <summary>
        /// Same inputs as UpdatedLocalPosition, minus the player's scale.
        /// </summary>
        private Vector3 UpdatedLocalPositionIgnoringScale(Transform playerTransform)
        {
            Vector3 playerWeightedLocalPositionConsideration =
                    WeightedVector(playerTransform.localPosition, this.movingWeight);

            return Assets.Scripts.System.SSUtils.SSVectorUtils.RelativeVector.AbsoluteLocalPosition(
                    BaseLocalPosition +
                    this.localPositionOffset,
                    playerWeightedLocalPositionConsideration);
        }

        /// <summary>
        /// Scale takes no weights: the player's raw localScale goes in with base scale plus offset.
        /// </summary>
        private Vector3 UpdatedLocalScale(Transform playerTransform)
        {
            return Assets.Scripts.System.SSUtils.SSVectorUtils.RelativeVector.Scale(
                    BaseLocalScale +
                    this.localScaleOffset,
                    playerTransform.localScale);
        }

        /// <summary>
        /// Component-wise product: weight (1, 0, 1) on vector (2, 3, 4) gives (2, 0, 4).
        /// </summary>
        private static Vector3 WeightedVector(Vector3 vector, Vector3 weight)
        {
            return new Vector3(
                    weight.x * vector.x, weight.y * vector.y, weight.z * vector.z);
        }
    }

    /// <summary>
    /// Plain MonoBehaviour with no members of its own.
    /// </summary>
    public sealed class PlayerPiecesRoot : MonoBehaviour
    {
    }
}
