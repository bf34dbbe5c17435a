/*
 * Drives one player's horizontal movement by setting and accelerating its rigidbody's x velocity
 * from the horizontal axis, and keeps the player between screen limits that are pulled in by half
 * its scaled width plus a padding. The key callbacks registered in CreateEvents pass each
 * held-axis frame to PlayerBoost first, which MBBStart gives this class's left and right tests,
 * and fall through to the normal acceleration path only when no boost happened. Update clamps the
 * position every frame and raises the shared PlayerOnMove event when the position monitor reports
 * a change. Releasing the axis, a matching player change and the game or screen transitions all
 * zero the velocity.
 */
namespace Assets.Scripts.Player.Components.PlayerMovement
{
    using global::System;
    using JetBrains.Annotations;
    using Screens.Menus;
    using Assets.Scripts.System.Constants;
    using Assets.Scripts.System.Constants.Enums;
    using Assets.Scripts.System.Extensions;
    using Assets.Scripts.System.Events;
    using Assets.Scripts.System.Events.Player;
    using Assets.Scripts.System.EventHandlers;
    using Assets.Scripts.System.Managers;
    using UnityEngine;
    using Bases;
    using Assets.Scripts.System.SSUtils;
    using KeyCode = Assets.Scripts.System.Constants.Enums.KeyCode;

    public sealed class PlayerMovement : PlayerComponentBase
    {
        /// <summary>
        /// Extra margin kept between the player's edge and the horizontal limits; the bound methods
        /// take its absolute value, so its sign does not matter.
        /// </summary>
        private const float Padding = PlayerDefaults.PlayerMovementPadding;

        [UsedImplicitly, SerializeField] private bool debugMode;

        /// <summary>
        /// Player width at scale 1, measured from the anchors in MBBStart; every bound calculation
        /// multiplies it by the current x scale.
        /// </summary>
        private float initialSize;
        /// <summary>
        /// Last raw horizontal axis value read; the dead-zone tests and the reversal check compare
        /// against it instead of reading input themselves.
        /// </summary>
        private float horizontalAxis;

        private PlayerBoost playerBoost;
        private KeyInputEventsHandler keyInputEventsHandler;
        /// <summary>
        /// Created once in CreateEvents and reused for every move notification.
        /// </summary>
        PlayerOnMove playerOnMove;

        [Range(10, 1500), UsedImplicitly, SerializeField] float maxVelocity = 800;
        [Range(10, 500), UsedImplicitly, SerializeField] float minVelocity = 10;
        /// <summary>
        /// Axis magnitudes up to this count as no input: with 0.01, an axis of -0.005 gives None,
        /// while -0.02 gives Left.
        /// </summary>
        [Range(0.001f, 0.05f), UsedImplicitly, SerializeField] float deadZone = 0.01f;
        /// <summary>
        /// Passed with ForceMode.Acceleration, so the velocity change it causes does not depend on
        /// the rigidbody's mass.
        /// </summary>
        [Range(500, 5000), UsedImplicitly, SerializeField] float acceleration = 300;

        private float XPos { get { return transform.position.x; } }

        protected override void MBBAwake()
        {
            base.MBBAwake();
            EventsManager.Listener<OnPlayerChange>(AddOrRemove.Add, OnPlayerChange);
        }

        protected override void OnMBBDestroy()
        {
            base.OnMBBDestroy();
            EventsManager.Listener<OnPlayerChange>(AddOrRemove.Remove, OnPlayerChange);
        }

        private void OnPlayerChange(OnPlayerChange e)
        {
            // Only the player whose color marker matches the color chosen in the character
            // selection menu is stopped, reported as moved and put back at its parent's origin.
            if (Player.PlayerColorMarker.Playercolor == CharacterSelectionMenu.CurrentPlayerColor)
            {
                SetVelocityToZero();
                EventsManager.Raise(playerOnMove);
                transform.localPosition = Vector3.zero;
            }
        }

        protected override void MBBStart()
        {
            base.MBBStart();
            playerBoost = gameObject.GetComponent<PlayerBoost>();
            playerBoost.InputIsTellingPlayerToGoLeft = InputIsTellingPlayerToGoLeft;
            playerBoost.InputIsTellingPlayerToGoRight = InputIsTellingPlayerToGoRight;

            initialSize = CalculateInitialSize();
        }

        /// <summary>
        /// Width is the x distance from the lower-left to the lower-right anchor. A mismatch with
        /// PlayerDefaults.InitialSize is only logged, and only when the debug level allows errors;
        /// the measured value is still returned and used.
        /// </summary>
        private float CalculateInitialSize()
        {
            float calculatedInitialSize =
                Player.LowerRightAnchor.transform.position.x - Player.LowerLeftAnchor.transform.position.x;

            if (DebugSwitches.LevelAllows(DebugLevel.Error) && !Mathf.Approximately(calculatedInitialSize, PlayerDefaults.InitialSize))
            {
                Debug.LogError(string.Format("The calculated player initial size of {0} did not match the one in the constants {1}. Check the player anchors positions.",
                    calculatedInitialSize, PlayerDefaults.InitialSize));
            }

            return calculatedInitialSize;
        }

        private void Update()
        {
            // Clamping runs before the move check, so any position corrected here is already in
            // place when the monitor is queried.
            PutPlayerAtTheBoundaryIfItIsOutOfBounds();

            if (Player.PlayerPositionMonitor.HasChangedSinceLastQuery())
            {
                EventsManager.Raise(playerOnMove);
            }
        }

        /// <summary>
        /// Runs for each repeating axis-down callback that the boost did not consume. Pushing
        /// against the current velocity zeroes it first, so a reversal restarts from minVelocity in
        /// the new direction instead of slowing through zero.
        /// </summary>
        private void HorizontalMovementHandler()
        {
            if (InputTellsPlayerToMoveToTheOppositeDirection())
            {
                SetVelocityToZero();
            }

            IncrementXVelocityIfPossible(HorizontalMovementDirection());
        }

        private void PutPlayerAtTheBoundaryIfItIsOutOfBounds()
        {
            // Example: with an initial size of 2, x scale 1.5 and padding 0.5, the half width is
            // 1.5, so the allowed range is MinCoordinateX + 2 to MaxCoordinateX - 2.
            var xPosition = Mathf.Clamp(XPos, MinHorizontalPosition(Padding), MaxHorizontalPosition(Padding));
            // Skips the transform write when the player is already inside the range.
            if (Mathf.Approximately(xPosition, XPos)) return;

            transform.XPos(xPosition);
        }

        private void IncrementXVelocityIfPossible(HorizontalMovementDirection movementDirection)
        {
            // The direction enum's integer value is used directly as the multiplier for
            // minVelocity, maxVelocity and acceleration.
            int sign = (int)movementDirection;

            // None never passes this test, so input inside the dead zone, or a push toward a limit
            // already reached, zeroes the velocity.
            if (CanMoveInThisDirection(movementDirection))
            {
                // Below minVelocity, including a standstill, the speed jumps straight to
                // minVelocity before the force is added; with the defaults a speed of 3 becomes 10
                // in the pressed direction.
                if (Math.Abs(rigidbody.velocity.x) < minVelocity)
                {
                    rigidbody.SetXVelocity(sign * minVelocity);
                }
                else if (Mathf.Abs(rigidbody.velocity.x) >= maxVelocity)
                {
                    // At or above maxVelocity the speed is pinned to maxVelocity in the pressed
                    // direction and no force is added; with the default 800, a speed of 900
                    // becomes 800.
                    rigidbody.SetXVelocity(sign * maxVelocity);
                    return;
                }

                rigidbody.AddForce(sign * acceleration, 0, 0, ForceMode.Acceleration);

                // Applies the same maxVelocity cap to the velocity read after AddForce.
                if (Mathf.Abs(rigidbody.velocity.x) >= maxVelocity)
                {
                    rigidbody.SetXVelocity(sign * maxVelocity);
                }
            }
            else
            {
                SetVelocityToZero();
            }
        }

        private void SetVelocityToZero()
        {
            // Clears all three axes, not only x.
            rigidbody.velocity = Vector3.zero;
        }

        /// <summary>
        /// Left is tested first; with a positive deadZone at most one of the two tests can be true.
        /// </summary>
        private HorizontalMovementDirection HorizontalMovementDirection()
        {
            // Also caches the axis that the dead-zone checks read; the axis handler caches it too
            // before the boost and the reversal check read it.
            horizontalAxis = InputUtils.GetAxisRaw(KeyCode.HorizontalAxis);

            if (InputIsTellingPlayerToGoLeft()) return global::Assets.Scripts.System.Constants.Enums.HorizontalMovementDirection.Left;
            if (InputIsTellingPlayerToGoRight()) return global::Assets.Scripts.System.Constants.Enums.HorizontalMovementDirection.Right;
            return global::Assets.Scripts.System.Constants.Enums.HorizontalMovementDirection.None;
        }

        private bool InputIsTellingPlayerToGoLeft()
        {
            // The comparison is strict, so an axis of exactly -deadZone still counts as no input.
            return horizontalAxis < -deadZone;
        }

        private bool InputIsTellingPlayerToGoRight()
        {
            return horizontalAxis > deadZone;
        }

        private float CurrentSize()
        {
            // Width for the current x scale, so shrinking the player widens the range its center
            // may occupy.
            return initialSize * transform.localScale.x;
        }

        private float HorizontalDistanceFromPlayerCenterToPlayerEdge()
        {
            return 0.5f * CurrentSize();
        }

        /// <summary>
        /// Right limit for the player's center: MaxCoordinateX minus half the current width minus
        /// the padding's absolute value.
        /// </summary>
        private float MaxHorizontalPosition(float padding)
        {
            float maxHorizontalPosition = SizesAndOffsets.MaxCoordinateX -
                                          HorizontalDistanceFromPlayerCenterToPlayerEdge();
            return maxHorizontalPosition - Mathf.Abs(padding);
        }

        /// <summary>
        /// Mirror of MaxHorizontalPosition for the left limit.
        /// </summary>
        private float MinHorizontalPosition(float padding)
        {
            float minHorizontalPosition = SizesAndOffsets.MinCoordinateX +
                                          HorizontalDistanceFromPlayerCenterToPlayerEdge();
            return minHorizontalPosition + Mathf.Abs(padding);
        }

        /// <summary>
        /// The comparisons are strict, so a player clamped exactly onto a bound cannot keep pushing
        /// outward and its velocity is zeroed instead; the opposite direction is still allowed.
        /// </summary>
        private bool CanMoveInThisDirection(HorizontalMovementDirection movementDirection)
        {
            bool canMoveInThisHorizontalDirection = transform.position.x > MinHorizontalPosition(Padding);
            bool canMoveInThatHorizontalDirection = transform.position.x < MaxHorizontalPosition(Padding);

            bool isMovingToTheLeft = movementDirection == global::Assets.Scripts.System.Constants.Enums.HorizontalMovementDirection.Left;
            bool isMovingToTheRight = movementDirection == global::Assets.Scripts.System.Constants.Enums.HorizontalMovementDirection.Right;

            return (isMovingToTheLeft && canMoveInThisHorizontalDirection) ||
                   (isMovingToTheRight && canMoveInThatHorizontalDirection);
        }

        private bool InputTellsPlayerToMoveToTheOppositeDirection()
        {
            // A negative product means velocity and axis have opposite signs; a zero axis or a
            // stationary player always gives false.
            return rigidbody.velocity.x * horizontalAxis < 0;
        }

        private bool PlayerIsMoving()
        {
            return Mathf.Abs(rigidbody.velocity.x) > 0;
        }

        #region overrides

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            // Requests all standard event types from the base class, which the overrides below
            // handle.
            get { return StandardEventsTypesToListen.All; }
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();
            playerOnMove = new PlayerOnMove(this);
            // The key handler is added as a component when events are created, and every binding
            // below is registered on it.
            keyInputEventsHandler = gameObject.AddComponent<KeyInputEventsHandler>();
            // The callback repeats while the axis is held. The boost gets the first chance, and a
            // true result from Boost skips normal acceleration for that callback. playerBoost is
            // read only when the callback runs, so MBBStart must have set it by then.
            keyInputEventsHandler.Register(KeyCode.HorizontalAxis, KeyEvent.Down, KeyHoldTrigger.Repeating, (() =>
            {
                // This frame's axis, so the boost and the reversal check do not read the last one.
                horizontalAxis = InputUtils.GetAxisRaw(KeyCode.HorizontalAxis);
                if (playerBoost.Boost()) return;
                HorizontalMovementHandler();
            }));
            // Releasing the axis stops the player at once instead of letting it coast.
            keyInputEventsHandler.Register(KeyCode.HorizontalAxis, KeyEvent.Up, KeyHoldTrigger.Once, SetVelocityToZero);
            // Shrink presses and releases go straight to PlayerBoost together with the key state.
            keyInputEventsHandler.Register(KeyCode.ShrinkKey, KeyEvent.Down, KeyHoldTrigger.Once, (() =>
            {
                playerBoost.ShrinkKeyHandler(KeyEvent.Down);
            }));
            keyInputEventsHandler.Register(KeyCode.ShrinkKey, KeyEvent.Up, KeyHoldTrigger.Once, (() =>
            {
                playerBoost.ShrinkKeyHandler(KeyEvent.Up);
            }));
        }

        /// <summary>
        /// Each of these transitions zeroes the velocity after the base handling, so the player
        /// carries no momentum across game over, start, pause, resume, reset or a screen change.
        /// </summary>
        protected override void OnGameOver() 
        {
            base.OnGameOver();
            SetVelocityToZero();
        }

        protected override void OnGameStart() 
        {
            base.OnGameStart();
            SetVelocityToZero();


        }

        protected override void OnParentScreenPauseBegin() 
        {
            base.OnParentScreenPauseBegin();
            SetVelocityToZero();

        }

        protected override void OnParentScreenPauseEnd() 
        {
            base.OnParentScreenPauseEnd();
            SetVelocityToZero();

        }

        protected override void OnParentScreenReset() 
        {
            base.OnParentScreenReset();
            SetVelocityToZero();
        }

        protected override void OnScreenChangeHandler(OnScreenChange e)
        {
            base.OnScreenChangeHandler(e);
            SetVelocityToZero();

        }

        #endregion
    }
}
