/*
 * Shows the play time summed over all sessions, with hours, on the attached DynamicText. The first
 * game start of a run loads the saved TotalTime as the offset. Later starts keep counting from
 * there without a reset, and game over or quit saves the sum back.
 */
using Assets.Scripts.System.Bases;
using UnityEngine;

namespace Assets.Scripts.Screens.PlayArea
{
  public sealed class TotalTimeCounter : MonoBehaviourBase
  {
    private TimeUpdater timeUpdater;

    private bool started;

    protected override void MBBAwake()
    {
      base.MBBAwake();
      timeUpdater = new TimeUpdater(GetComponent<DynamicText>(), 0, true);
    }

    protected override StandardEventsTypesToListen StandardEventsToListen
    {
      get
      {
        return StandardEventsTypesToListen.GameStart
         | StandardEventsTypesToListen.GameOver
         | StandardEventsTypesToListen.PauseBegin
         | StandardEventsTypesToListen.PauseEnd;
      }
    }

    protected override void OnGameOver()
    {
      base.OnGameOver();
      PlayerPrefs.SetInt("TotalTime", timeUpdater.ElapsedSeconds);
      timeUpdater.Pause();
    }

    private void OnApplicationQuit()
    {
      PlayerPrefs.SetInt("TotalTime", timeUpdater.ElapsedSeconds);
    }

    protected override void OnGameStart()
    {
      if (!PlayerPrefs.HasKey("TotalTime"))
      {
        // When the key is missing, this stores the current count, which is 0 before any counting,
        // so GetInt below has a value.
        PlayerPrefs.SetInt("TotalTime", timeUpdater.ElapsedSeconds);
      }

      if (!started)
      {
        // Example: 3600 saved seconds make the clock continue from 01:00:00, and it saves 3610
        // after ten counted seconds.
        timeUpdater.InitialSeconds = PlayerPrefs.GetInt("TotalTime");
        started = true;
      }

      timeUpdater.Start();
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
