/*
 * Lets the player dash sideways off a wall. The player presses the shrink key, reaches a
 * horizontal boundary, then releases the key; this opens a short window in which the public Boost
 * pushes the rigidbody away from that wall. Three reusable task queues drive the timing: one
 * closes the window after boostTimeWindow, one ends the cooldown after boostCooldown, and one
 * waits for the velocity to reach zero before raising PlayerOnBoostEnd and resetting the boost
 * flags. Boundary and resize events feed the wall and shrink flags, and pause events pause and
 * resume all three queues.
 */
using System;

using JetBrains.Annotations;

using UnityEngine;

using Assets.Scripts.Player.Components.Bases;

using Assets.Scripts.System.Events.Player;

using Assets.Scripts.System.Managers;
using Assets.Scripts.System.Managers.TaskManager;

// ReSharper disable once CheckNamespace
namespace Assets.Scripts.Player.Components.PlayerMovement
{
    public sealed class PlayerBoost :
        PlayerComponentBase
    {
        //############################################################################################################
        // DELEGATES
        //############################################################################################################

        public Func<bool> InputIsTellingPlayerToGoLeft;
        /// <summary>
        /// Both delegates must be assigned before a boost can happen; Boost returns false while
        /// either one is null.
        /// </summary>
        public Func<bool> InputIsTellingPlayerToGoRight;

        //############################################################################################################
        // PRIVATE FIELDS
        //############################################################################################################

        TaskQueue boostTimeWindowCloseTask;
        TaskQueue boostCoolDownTask;
        /// <summary>
        /// Waits for zero velocity, then ends the boost. Like the other two queues, it is created,
        /// registered and chained in MBBAwake.
        /// </summary>
        TaskQueue boostEndTask;

        /// <summary>
        /// The three stage flags form a sequence. Key down sets stage 1. Entering a boundary with
        /// stage 1 set moves to stage 2. Key up with stage 2 set moves to stage 3 and opens the
        /// window. Stage 1 is cleared only on entering a boundary, so a press and release away from
        /// any wall still counts once a wall is reached later.
        /// </summary>
        bool boostStage01ShrinkKeyWasPressed;
        bool boostStage02PlayerIsTouchingBoundaries;
        bool boostStage03ShrinkKeyWasReleasedWhileTouchingBoundaries;

        bool touchingRightBoundary;
        /// <summary>
        /// Each direction flag points away from the wall being touched: touching the right boundary
        /// opens a boost to the left.
        /// </summary>
        bool canBoostToTheRight;

        bool touchingLeftBoundary;
        bool canBoostToTheLeft;

        /// <summary>
        /// Both flags are set together in BoostToThe. boosting lasts until the end queue sees zero
        /// velocity, while boostIsCoolingDown lasts boostCooldown seconds (1 by default). A new
        /// boost needs both to be false.
        /// </summary>
        bool boosting;
        bool boostIsCoolingDown;

        PlayerOnBoostBegin playerOnBoostBegin;
        PlayerOnBoostEnd playerOnBoostEnd;

        //############################################################################################################
        // INSPECTOR FIELDS
        //############################################################################################################

        [UsedImplicitly]
        [Range(0.1f, 5f)]
        [SerializeField] float boostTimeWindow = 0.2f;

        [Range(0.1f, 5f)]
        [UsedImplicitly]
        [SerializeField] float boostCooldown = 1.0f;

        /// <summary>
        /// BoostToThe doubles this value, so the default of 2000 becomes a velocity change of 4000
        /// along x for each unit of the cast direction.
        /// </summary>
        [Range(1000f, 5000f)]
        [SerializeField]
        [UsedImplicitly]
        float boostVelocity = 2000f;

        /// <summary>
        /// Starts true, then copies the sender's CanShrink from each resize event. BoostIsPossible
        /// refuses a window while it is false.
        /// </summary>
        bool playerCanShrink = true;

        //############################################################################################################
        // INITIALIZATION
        //############################################################################################################

        protected override void MBBAwake()
        {
            base.MBBAwake();

            // Each queue is created and registered before its steps are chained, and the result of
            // each chain is stored back into the field.
            boostTimeWindowCloseTask = new TaskQueue(QueueTypes.Reusable);
            boostCoolDownTask = new TaskQueue(QueueTypes.Reusable);
            boostEndTask = new TaskQueue(QueueTypes.Reusable);

            TaskManager.AddQueue(boostTimeWindowCloseTask);
            TaskManager.AddQueue(boostCoolDownTask);
            TaskManager.AddQueue(boostEndTask);

            // Closing the window drops stage 3 and both direction flags. After boostTimeWindow
            // seconds (0.2 by default), Boost returns false until a new window opens.
            boostTimeWindowCloseTask = boostTimeWindowCloseTask.WaitFor(boostTimeWindow)
                                                    .Then(() =>
                                                    {
                                                        boostStage03ShrinkKeyWasReleasedWhileTouchingBoundaries = false;

                                                        canBoostToTheRight = false;
                                                        canBoostToTheLeft = false;
                                                    });

            boostCoolDownTask = boostCoolDownTask.WaitFor(boostCooldown)
                                                    .Then(() =>
                                                    {
                                                        boostIsCoolingDown = false;
                                                    });

            // The boundary handlers set velocity to zero when a wall is reached, which meets this
            // condition. Unity's Vector3 equality is approximate, so a velocity very close to zero
            // also ends the boost.
            boostEndTask = boostEndTask.WaitUntil(t => rigidbody.velocity == Vector3.zero)
                                                    .Then(() =>
                                                    {
                                                        EventsManager.Raise(playerOnBoostEnd);
                                                        StopBoosting();
                                                    });
        }

        //############################################################################################################
        // INPUT HANDLERS
        //############################################################################################################

        public void ShrinkKeyHandler(System.Constants.Enums.KeyEvent status)
        {
            // Only Down and Up are handled; any other key event is ignored.
            switch (status)
            {
                case System.Constants.Enums.KeyEvent.Down:
                    boostStage01ShrinkKeyWasPressed = true;
                    break;

                case System.Constants.Enums.KeyEvent.Up:
                    if (boostStage02PlayerIsTouchingBoundaries)
                    {
                        boostStage02PlayerIsTouchingBoundaries = false;
                        boostStage03ShrinkKeyWasReleasedWhileTouchingBoundaries = true;
                        OpenBoostTimeWindow();
                    }
                    break;
            }
        }

        //############################################################################################################
        // PUBLIC INTERFACE
        //############################################################################################################

        public bool Boost()
        {
            if (InputIsTellingPlayerToGoLeft == null || InputIsTellingPlayerToGoRight == null)
                return false;

            var canBoostToLeftAndHelperShouldLetPlayerDoThis = canBoostToTheLeft
                && InputIsTellingPlayerToGoLeft();

            var canBoostToRightAndHelperShouldLetPlayerDoThis = canBoostToTheRight
                && InputIsTellingPlayerToGoRight();

            // Right is tested first, so if both directions are open and both inputs report true,
            // the boost goes right.
            if (canBoostToRightAndHelperShouldLetPlayerDoThis)
            {
                BoostToThe(System.Constants.Enums.HorizontalMovementDirection.Right);
                return true;
            }

            if (canBoostToLeftAndHelperShouldLetPlayerDoThis)
            {
                BoostToThe(System.Constants.Enums.HorizontalMovementDirection.Left);
                return true;
            }

            return false;
        }

        //############################################################################################################
        // PRIVATE METHODS
        //############################################################################################################

        bool BoostIsPossible()
        {
            return !boosting
                && !boostIsCoolingDown
                && boostStage03ShrinkKeyWasReleasedWhileTouchingBoundaries
                && playerCanShrink;
        }

        void OpenBoostTimeWindow()
        {
            // BoostIsPossible gives the same answer for both sides, so only the wall flags decide
            // which direction opens. If neither wall is touched, both stay closed, but the close
            // task is still restarted.
            canBoostToTheLeft = BoostIsPossible() && touchingRightBoundary;
            canBoostToTheRight = BoostIsPossible() && touchingLeftBoundary;
            boostTimeWindowCloseTask.Restart();
        }

        void BoostToThe(System.Constants.Enums.HorizontalMovementDirection boostDirection)
        {
            // Checked again because a boost or cooldown may have started after the window opened.
            if (!boosting && !boostIsCoolingDown)
            {
                boosting = true;
                // The cooldown is timed from the start of the boost, not from its end.
                boostIsCoolingDown = true;
                boostCoolDownTask.Restart();

                playerOnBoostBegin.BoostDirection = boostDirection;
                EventsManager.Raise(playerOnBoostBegin);

                boostEndTask.Restart();

                // ForceMode.VelocityChange adds the vector straight to the velocity, regardless of
                // mass. The sign and size of the cast direction set the push, so a value of 1 with
                // the default 2000 adds 4000 to x.
                rigidbody.AddForce(new Vector3((int)boostDirection * boostVelocity * 2f, 0, 0), ForceMode.VelocityChange);

                MasterAudio.PlaySoundAndForget("OnPlayerBoost");
            }
        }

        void StopBoosting()
        {
            // Closes any window still open. The cooldown is left to end through its own task.
            canBoostToTheRight = false;
            canBoostToTheLeft = false;
            boosting = false;
        }

        //############################################################################################################
        // OVERRIDES
        //############################################################################################################

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get { return StandardEventsTypesToListen.PauseBegin | StandardEventsTypesToListen.PauseEnd; }
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();
            playerOnBoostBegin = new PlayerOnBoostBegin(this);
            playerOnBoostEnd = new PlayerOnBoostEnd(this);
        }

        protected override void HandleEventListeners(System.Constants.Enums.AddOrRemove addOrRemove)
        {
            EventsManager.Listener<PlayerOnEnterHorizontalBoundaries>(addOrRemove, PlayerOnEnterHorizontalBoundariesHandler);
            EventsManager.Listener<PlayerOnExitHorizontalBoundaries>(addOrRemove, PlayerOnExitHorizontalBoundariesHandler);
            EventsManager.Listener<PlayerOnResize>(addOrRemove, PlayerOnResizeHandler);
        }

        void PlayerOnResizeHandler(PlayerOnResize e)
        {
            playerCanShrink = e.Sender.CanShrink;
        }

        void PlayerOnEnterHorizontalBoundariesHandler(PlayerOnEnterHorizontalBoundaries e)
        {
            switch (e.HorizontalBoundaryPosition)
            {
                case System.Constants.Enums.HorizontalPosition.Left:
                    // Zeroing the velocity at a wall is also what lets the end queue's
                    // zero-velocity wait finish.
                    rigidbody.velocity = Vector3.zero;

                    if (boostStage01ShrinkKeyWasPressed)
                    {
                        boostStage01ShrinkKeyWasPressed = false;
                        boostStage02PlayerIsTouchingBoundaries = true;
                    }

                    touchingLeftBoundary = true;
                    break;

                case System.Constants.Enums.HorizontalPosition.Right:
                    rigidbody.velocity = Vector3.zero;

                    if (boostStage01ShrinkKeyWasPressed)
                    {
                        boostStage01ShrinkKeyWasPressed = false;
                        boostStage02PlayerIsTouchingBoundaries = true;
                    }

                    touchingRightBoundary = true;
                    break;
            }
        }

        void PlayerOnExitHorizontalBoundariesHandler(PlayerOnExitHorizontalBoundaries e)
        {
            // Any exit clears both sides. Stage 2 is not cleared here, so a key release after
            // leaving the wall still reaches OpenBoostTimeWindow, which then opens neither
            // direction.
            touchingLeftBoundary = false;
            touchingRightBoundary = false;
        }

        protected override void OnParentScreenPauseBegin()
        {
            base.OnParentScreenPauseBegin();
            // Pausing only the current steps keeps partial waits, so the window, cooldown and end
            // checks continue from where they stopped when OnParentScreenPauseEnd resumes them.
            boostTimeWindowCloseTask.PauseCurrentStep();
            boostCoolDownTask.PauseCurrentStep();
            boostEndTask.PauseCurrentStep();
        }

        protected override void OnParentScreenPauseEnd()
        {
            base.OnParentScreenPauseEnd();
            boostTimeWindowCloseTask.ResumeCurrentStep();
            boostCoolDownTask.ResumeCurrentStep();
            boostEndTask.ResumeCurrentStep();
        }
    }
}
