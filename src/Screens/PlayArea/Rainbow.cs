/*
 * Moves the rainbow up from its starting position while a rainbow is on, and back down at double
 * speed after an end event. It keeps x and z fixed and holds y between the start height and
 * SizesAndOffsets.MaxCoordinateY. On reaching the start height again it snaps home, raises
 * OnRainbowTimeEnd and stops. Game start, game over, retry and screen reset also snap it home and
 * raise that event.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Managers;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Screens.PlayArea
{
  public sealed class Rainbow : MonoBehaviourBase
  {
    private Vector3 initialPosition;

    private int rainbowMovementDirection;
    private int movementSpeedMultiplier = 1;

    [UsedImplicitly, SerializeField]
    private float speed;

    private bool shouldRainbow;

    private OnRainbowTimeEnd onRainbowTimeEnd;

    protected override void MBBAwake()
    {
      base.MBBAwake();
      initialPosition = transform.position;
    }

    private void Update()
    {
      // Movement happens only on the current screen, so it halts while another screen is shown.
      if (!shouldRainbow || !IsChildOfTheCurrentScreen())
      {
        return;
      }

      // Each frame, y changes by multiplier times direction times speed times the frame time. For
      // example, with speed 4 and a 0.1-second frame, rising adds 0.4 and falling subtracts 0.8.
      transform.position = new Vector3(initialPosition.x,

        Mathf.Clamp(transform.position.y
              + (movementSpeedMultiplier * rainbowMovementDirection * speed * Time.deltaTime),
            initialPosition.y,
          SizesAndOffsets.MaxCoordinateY),

        initialPosition.z);

      // When falling, the clamp stops y at the start height, so this check catches the return. A
      // frame that moves y by nothing, as with speed zero, also lands here and ends the rainbow.
      if (transform.position.y <= initialPosition.y)
      {
        ResetRainbow();
        shouldRainbow = false;
      }
    }

    protected override StandardEventsTypesToListen StandardEventsToListen
    {
      get
      {
        return StandardEventsTypesToListen.GameStart
          | StandardEventsTypesToListen.GameOver
          | StandardEventsTypesToListen.ScreenReset;
      }
    }

    protected override void CreateEvents()
    {
      base.CreateEvents();
      onRainbowTimeEnd = new OnRainbowTimeEnd();
    }

    protected override void HandleEventListeners(AddOrRemove addOrRemove)
    {
      base.HandleEventListeners(addOrRemove);

      EventsManager.Listener<OnRainbowTimeBegin>(addOrRemove, OnRainbowTimeBegin);
      EventsManager.Listener<OnRainbowTimeEnd>(addOrRemove, OnRainbowTimeEnd);
      EventsManager.Listener<OnRetry>(addOrRemove, OnRetryHandler);
    }

    private void OnRainbowTimeEnd(OnRainbowTimeEnd e)
    {
      rainbowMovementDirection = -1;
      movementSpeedMultiplier = 2;
    }

    private void OnRainbowTimeBegin(OnRainbowTimeBegin e)
    {
      shouldRainbow = true;
      rainbowMovementDirection = 1;
      movementSpeedMultiplier = 1;
    }

    private void OnRetryHandler(OnRetry e)
    {
      ResetRainbow();
    }

    protected override void OnParentScreenReset()
    {
      base.OnParentScreenReset();
      ResetRainbow();
    }

    protected override void OnGameOver()
    {
      base.OnGameOver();
      ResetRainbow();
    }

    protected override void OnGameStart()
    {
      base.OnGameStart();
      ResetRainbow();
    }

    private void ResetRainbow()
    {
      rainbowMovementDirection = -1;
      movementSpeedMultiplier = 2;
      transform.position = initialPosition;

      EventsManager.Raise(onRainbowTimeEnd);
    }
  }
}
