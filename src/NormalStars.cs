/*
 * Background star that, at start, is hidden one time in three, moved to a random x and y inside
 * the SizesAndOffsets limits, and set swaying on an endless z-rotation tween. After a game start
 * it may re-roll the hiding and position once, on the first qualifying screen change. It pauses
 * and resumes its tween with its parent screen.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Events;
using Assets.Scripts.System.Constants.Enums;
using Holoville.HOTween;
using JetBrains.Annotations;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// ReSharper disable once CheckNamespace
public sealed class NormalStars : MonoBehaviourBase
{
  private GoTween starsTween;
  /// <summary>
  /// Set by each game start and cleared after one re-roll, so the stars reshuffle at most once per
  /// game.
  /// </summary>
  private bool canRandomize;

  protected override void MBBStart()
  {
    base.MBBStart();

    if (!name.Contains("Normal") && !name.Contains("Star"))
    {
      Debug.LogError("This script should only be in objects whose names contain NormalStar", gameObject);
      Destroy(this);
      return;
    }

    RussianRoulette();
    VaryPosition();

    starsTween = Go.to(transform, Random.Range(1, 2),
      new GoTweenConfig().rotation(
        new Vector3(0,
          0,
          Random.Range(-20, 20)), false)
        .setIterations(-1, GoLoopType.PingPong));
  }

  private void RussianRoulette()
  {
    // Integer Random.Range(0, 3) yields 0, 1 or 2, so the object is deactivated with a chance of
    // one in three.
    if (Random.Range(0, 3) == 0)
    {
      gameObject.SetActive(false);
      return;
    }

    gameObject.SetActive(true);
  }

  private void VaryPosition()
  {
    float xCoordinate = Random.Range(SizesAndOffsets.MinCoordinateX, SizesAndOffsets.MaxCoordinateX);
    float yCoordinate = Random.Range(SizesAndOffsets.MinCoordinateY, SizesAndOffsets.MaxCoordinateY);

    transform.position = new Vector3(xCoordinate, yCoordinate, transform.position.z);
  }

  protected override StandardEventsTypesToListen StandardEventsToListen
  {
    get
    {
      return StandardEventsTypesToListen.GameStart
        | StandardEventsTypesToListen.PauseBegin
        | StandardEventsTypesToListen.PauseEnd
        | StandardEventsTypesToListen.ScreenChange
        | StandardEventsTypesToListen.ScreenReset;
    }
  }

  protected override void OnGameStart()
  {
    base.OnGameStart();
    canRandomize = true;
  }

  protected override void OnScreenChangeHandler(OnScreenChange e)
  {
    base.OnScreenChangeHandler(e);

    // Re-rolls only when leaving a screen other than Pause or PlayArea for a screen other than
    // PlayArea. Returning from pause or entering play leaves the stars as they are.
    if (canRandomize
      && e.PreviousScreen.ScreenType != ScreenType.Pause
      && e.PreviousScreen.ScreenType != ScreenType.PlayArea
      && e.CurrentScreen.ScreenType != ScreenType.PlayArea)
    {
      RussianRoulette();
      VaryPosition();
      canRandomize = false;
    }
  }

  protected override void OnParentScreenPauseBegin()
  {
    base.OnParentScreenPauseBegin();

    // starsTween stays null until MBBStart creates it, and stays null for good when the name check
    // returned early.
    if (starsTween != null)
    {
      starsTween.pause();
    }
  }

  protected override void OnParentScreenPauseEnd()
  {
    base.OnParentScreenPauseEnd();

    if (starsTween != null)
    {
      starsTween.play();
    }
  }
}
