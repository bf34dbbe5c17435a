/*
 * Counts the current game's seconds as mm:ss on the attached DynamicText. It raises
 * OnRainbowTimeBegin whenever more than secondsForRainbowTime seconds have passed since the last
 * rainbow mark. Rainbow-end events move that mark to the end time, so the gap is measured from
 * when the last rainbow finished. The clock restarts at each game start and pauses with the parent
 * screen and at game over.
 */
using Assets.Scripts.System;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Managers;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Screens.PlayArea
{
  [RequireComponent(typeof(DynamicText))]
  public sealed class CurrenTimeCounter : MonoBehaviourBase
  {
    private TimeUpdater timeUpdater;

    [UsedImplicitly, SerializeField]
    private int secondsForRainbowTime = 15;

    /// <summary>
    /// Elapsed second at which the last rainbow began or ended (0 at a game start); the next one
    /// starts once more than secondsForRainbowTime seconds have passed since it.
    /// </summary>
    private int lastRainbowTime;

    private bool rainbowIsPresent;

    private OnRainbowTimeBegin onRainbowTimeBegin;

    protected override void MBBAwake()
    {
      base.MBBAwake();
      // Starts at 0 seconds without hours, so the text reads mm:ss.
      timeUpdater = new TimeUpdater(GetComponent<DynamicText>(), 0, false);
    }

    private void Update()
    {
      // With the default 15 and a mark of 0, nothing happens until ElapsedSeconds reaches 16. The
      // mark then becomes 16, so the next begin fires at 32 unless an end event moves it.
      if (timeUpdater.ElapsedSeconds <= secondsForRainbowTime + lastRainbowTime)
      {
        return;
      }

      lastRainbowTime = timeUpdater.ElapsedSeconds;
      EventsManager.Raise(onRainbowTimeBegin);

      // The begin event is raised again while a rainbow is already present, but the sound plays
      // only for the first begin until an end event clears the flag.
      if (!rainbowIsPresent)
      {
        MasterAudio.PlaySoundAndForget("RainbowAppears");
      }

      rainbowIsPresent = true;
    }

    protected override StandardEventsTypesToListen StandardEventsToListen
    {
      get { return StandardEventsTypesToListen.All; }
    }

    protected override void CreateEvents()
    {
      base.CreateEvents();
      onRainbowTimeBegin = new OnRainbowTimeBegin();
    }

    protected override void HandleEventListeners(AddOrRemove addOrRemove)
    {
      base.HandleEventListeners(addOrRemove);
      EventsManager.Listener<OnRainbowTimeEnd>(addOrRemove, OnRainbowTimeEnd);
    }

    private void OnRainbowTimeEnd(OnRainbowTimeEnd e)
    {
      lastRainbowTime = timeUpdater.ElapsedSeconds;
      rainbowIsPresent = false;
    }

    protected override void OnParentScreenReset()
    {
      base.OnParentScreenReset();
      timeUpdater.Reset();
    }

    protected override void OnScreenChangeHandler(OnScreenChange e)
    {
      base.OnScreenChangeHandler(e);

      // Coming back from Pause or PlayArea keeps the count; any other previous screen resets it.
      if (e.PreviousScreen.ScreenType != ScreenType.Pause
        && e.PreviousScreen.ScreenType != ScreenType.PlayArea)
      {
        timeUpdater.Reset();
      }
    }

    protected override void OnGameStart()
    {
      base.OnGameStart();

      timeUpdater.Reset();
      lastRainbowTime = 0;
      timeUpdater.Start();
    }

    protected override void OnGameOver()
    {
      base.OnGameOver();
      timeUpdater.Pause();
    }

    protected override void OnParentScreenPauseBegin()
    {
      base.OnParentScreenPauseBegin();
      timeUpdater.Pause();
    }

    protected override void OnParentScreenPauseEnd()
    {
      base.OnParentScreenPauseEnd();
      timeUpdater.Resume();
    }
  }
}
