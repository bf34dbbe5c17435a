/*
 * Scores the game. While a rainbow is active, a self-restarting task queue adds the multiplier to
 * both the partial Points and the TotalPoints about every 0.01 seconds, and each
 * OnRainbowTimeBegin raises the multiplier by one. A rainbow end stops the counting and resets the
 * partial counter and multiplier but keeps the total. Each property setter rewrites its
 * DynamicText. At game over the total is stored in PlayerPrefs and in the static TotalScore; game
 * start and retry reset everything.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using StringLeakTest;
using UnityEngine;

namespace Assets.Scripts.Screens.PlayArea
{
  public sealed class PointsCounter : MonoBehaviourBase
  {
    /// <summary>
    /// Copy of the total at the last game over, readable without an instance.
    /// </summary>
    public static int TotalScore;


    [UsedImplicitly, SerializeField]
    private DynamicText totalPointsText;

    [UsedImplicitly, SerializeField]
    private DynamicText pointsText;

    [UsedImplicitly, SerializeField]
    private DynamicText multiplierText;

    private int totalPoints;
    private int points;
    private int multiplier = 1;

    private int Multiplier
    {
      get
      {
        return multiplier;
      }
      set
      {
        multiplier = value;
        multiplierText.textSB.Length = 0;
        multiplierText.textSB.Concat(multiplier);
        multiplierText.FinishedTextSB();
      }
    }

    private int TotalPoints
    {
      get
      {
        return totalPoints;
      }
      set
      {
        totalPoints = value;
        totalPointsText.textSB.Length = 0;
        // Pads to nine digits, so 42 shows as 000000042.
        totalPointsText.textSB.ConcatFormat("{0:000000000}", totalPoints);
        totalPointsText.FinishedTextSB();
      }
    }

    private int Points
    {
      get
      {
        return points;
      }
      set
      {
        points = value;
        pointsText.textSB.Length = 0;
        pointsText.textSB.Concat(points);
        pointsText.FinishedTextSB();
      }
    }

    private TaskQueue pointsUpdater;
    private bool playingCounterNoise;
    private bool rainbowIsActive;

    protected override void MBBAwake()
    {
      base.MBBAwake();
      // Nine matches the nine-digit total format; two fits a multiplier up to 99.
      totalPointsText.textSB.Capacity = 9;
      pointsText.textSB.Capacity = 9;
      multiplierText.textSB.Capacity = 2;
    }

    private void SetupPointsUpdater()
    {
      pointsUpdater = new TaskQueue(QueueTypes.Reusable);

      // Each pass waits 0.01 seconds, adds the multiplier to both counters and starts the counter
      // noise once per start. It then restarts the queue, so the cycle repeats until paused. With
      // a multiplier of 3, each pass adds 3 to Points and TotalPoints.
      pointsUpdater = pointsUpdater
        .WaitFor(0.01f)
        .Then(() =>
        {
          Points += multiplier;
          TotalPoints += multiplier;

          if (!playingCounterNoise)
          {
            playingCounterNoise = true;
            MasterAudio.PlaySoundAndForget("PointsCounterNoise");
          }
        })
        .Then(pointsUpdater.Restart);

      TaskManager.AddQueue(pointsUpdater);
    }

    private void StartCountingPoints()
    {
      // Without an active rainbow there is nothing to count, so resuming from pause outside a
      // rainbow does not start the queue.
      if (!rainbowIsActive)
      {
        return;
      }


      if (pointsUpdater == null)
      {
        SetupPointsUpdater();
      }
      // Cleared so the first pass after this start plays the noise again.
      playingCounterNoise = false;
      pointsUpdater.Restart();
    }

    private void StopCountingPoints()
    {
      // The queue is created here too, so pausing works when no rainbow has started it yet, for
      // example at a game over before the first rainbow.
      if (pointsUpdater == null)
      {
        SetupPointsUpdater();
      }

      pointsUpdater.PauseCurrentStep();
      MasterAudio.PauseSoundGroup("PointsCounterNoise");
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

    protected override void HandleEventListeners(AddOrRemove addOrRemove)
    {
      base.HandleEventListeners(addOrRemove);
      EventsManager.Listener<OnRainbowTimeBegin>(addOrRemove, RainbowTimeBeginHandler);
      EventsManager.Listener<OnRainbowTimeEnd>(addOrRemove, RainbowTimeEndHandler);
      EventsManager.Listener<OnRetry>(addOrRemove, OnRetryHandler);
    }

    private void RainbowTimeBeginHandler(OnRainbowTimeBegin e)
    {
      rainbowIsActive = true;
      StartCountingPoints();
      // Incremented after counting starts. From the reset value of 1, the first begin makes each
      // pass add 2, and a second begin before the end makes it add 3.
      Multiplier++;
    }

    private void RainbowTimeEndHandler(OnRainbowTimeEnd e)
    {
      rainbowIsActive = false;
      StopCountingPoints();
      ResetPartialCounter();
    }

    private void ResetPartialCounter()
    {
      Multiplier = 1;
      Points = 0;
    }

    private void ResetTotalCounter()
    {
      TotalPoints = 0;
      ResetPartialCounter();
    }

    protected override void OnParentScreenPauseBegin()
    {
      base.OnParentScreenPauseBegin();
      StopCountingPoints();
    }

    protected override void OnParentScreenPauseEnd()
    {
      base.OnParentScreenPauseEnd();
      StartCountingPoints();
    }

    protected override void OnGameOver()
    {
      base.OnGameOver();
      StopCountingPoints();

      // Saved under TotalPoints both here and on application quit.
      PlayerPrefs.SetInt("TotalPoints", TotalPoints);
      TotalScore = TotalPoints;
    }

    private void OnApplicationQuit()
    {
      PlayerPrefs.SetInt("TotalPoints", TotalPoints);
    }

    private void OnRetryHandler(OnRetry e)
    {
      ResetTotalCounter();
    }

    protected override void OnGameStart()
    {
      base.OnGameStart();
      ResetTotalCounter();
    }
  }
}
