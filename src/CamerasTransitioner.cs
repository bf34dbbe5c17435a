/*
 * Moves the shared cameras parent from where it is to a target screen's position over a given
 * duration. It eases the Y axis first and then the X axis as two chained waiting tasks. While the
 * move runs, an instance flag and a static flag stay true, and begin and end screen-transition
 * events are raised around it. Each new request stops the current task queue before building its
 * own, so only the latest target is followed. The cameras parent is fetched in MBBAwake, so
 * transitions must be requested after that.
 */
using System;
using Assets.Scripts.Screens;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Concentrators;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using UnityEngine;

[UsedImplicitly]
public sealed class CamerasTransitioner : MonoBehaviourBase
{
    /// <summary>
    /// Static mirror of the instance flag, set and cleared alongside it, so code without a
    /// reference to this component can check for a running move.
    /// </summary>
    public static bool IsTransitioning;

    private Assets.Scripts.System.CamerasRoot camerasParent;

    private bool isTransitioningToNewScreen;

    [UsedImplicitly]
    [SerializeField]
    private EaserEase screenTransitionEasing;

    private TaskQueue transitioner = new TaskQueue();
    /// <summary>
    /// Used both as the smallest allowed duration and as padding added to each axis distance when
    /// the duration is split.
    /// </summary>
    private readonly float epsilon = 0.001f;

    protected override void MBBAwake()
    {
        base.MBBAwake();

        camerasParent = SceneObjectsConcentrator.CamerasParent;
    }

    /// <summary>
    /// The argument is ignored, which lets this serve as a per-tick wait predicate. It becomes true
    /// once FinishTransitioningToNewScreen has run.
    /// </summary>
    public bool CameraTransitionHasFinished(float t)
    {
        return !isTransitioningToNewScreen;
    }

    public void TransitionCamerasToScreen(GameScreenBase screen, float delay)
    {
        // A zero or negative delay becomes epsilon, so the later divisions by the per-axis
        // durations never divide by zero.
        if (delay <= 0)
        {
            delay = epsilon;
        }

        TransitioningToNewScreen(screen, delay);
    }

    private void TransitioningToNewScreen(GameScreenBase transitionToScreen, float delay)
    {
        transitioner.Stop();

        PrepareToTransitionToNewScreen();

        var cameraInitialPosition = camerasParent.transform.position;
        var cameraNewPosition = transitionToScreen.transform.position;

        float deltaX = Mathf.Abs(cameraNewPosition.x - cameraInitialPosition.x);
        float deltaY = Mathf.Abs(cameraNewPosition.y - cameraInitialPosition.y);

        Vector2 weightedDelay;

        // The duration is split between the axes in proportion to distance. For example, delay 1
        // with deltaX 3 and deltaY 1 gives (3.001, 1.001) / 4 = (0.75025, 0.25025). With no
        // distance, each axis gets the whole delay.
        if (Mathf.Approximately(deltaX + deltaY, 0))
        {
            weightedDelay = delay * Vector2.one;
        }
        else
        {
            weightedDelay = new Vector2(deltaX + epsilon, deltaY + epsilon);
            weightedDelay = delay / (deltaX + deltaY) * weightedDelay;
        }

        Func<float, bool> transitionedXIntoNewScreen = t =>
            {
                // t is the elapsed time supplied by the task. Dividing it by this axis's share
                // turns it into the easing progress.
                float newX = Easer.Ease(screenTransitionEasing, cameraInitialPosition.x, cameraNewPosition.x, t / weightedDelay.x);

                camerasParent.transform.XPos(newX);

                return Mathf.Approximately(camerasParent.transform.position.x, cameraNewPosition.x);
            };

        Func<float, bool> transitionedYIntoNewScreen = t =>
            {
                float newY = Easer.Ease(screenTransitionEasing, cameraInitialPosition.y, cameraNewPosition.y, t / weightedDelay.y);

                camerasParent.transform.YPos(newY);

                return Mathf.Approximately(camerasParent.transform.position.y, cameraNewPosition.y);
            };

        // Y runs to completion before X starts, and each stage passes a timeout of 10 with a
        // message. Finish runs only after both axes report arrival.
        transitioner
            = TaskManager
                         .WaitUntil(t => transitionedYIntoNewScreen(t), 10, "camera transition has timed out")
                         .ThenWaitUntil(t => transitionedXIntoNewScreen(t), 10, "camera transition has timed out")
                         .Then(FinishTransitioningToNewScreen);
    }

    private void PrepareToTransitionToNewScreen()
    {
        isTransitioningToNewScreen = true;
        EventsManager.Raise(new OnScreenTransitionBegin());

        IsTransitioning = true;
    }

    private void FinishTransitioningToNewScreen()
    {
        isTransitioningToNewScreen = false;
        EventsManager.Raise(new OnScreenTransitionEnd());

        IsTransitioning = false;
    }
}
