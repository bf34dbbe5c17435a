/*
 * Plain class that counts whole seconds on a reusable TaskQueue and writes the time, offset by
 * InitialSeconds, into a DynamicText. Start must run before Pause or Resume, because the queue is
 * created there. Each tick adds one second, redraws the text and restarts the queue.
 */
using System;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Assets.Scripts.Screens.PlayArea
{
  [RequireComponent(typeof(DynamicText))]
  public sealed class TimeUpdater
  {
    private readonly DynamicText text;
    private readonly bool displayHours;
    private int initialSeconds;
    private int elapsedSeconds;
    private TimeSpan ts;
    private TaskQueue timeUpdater;

    public TimeUpdater(DynamicText text, int initialSeconds, bool displayHours)
    {
      this.text = text;
      this.initialSeconds = initialSeconds;
      this.displayHours = displayHours;
      UpdateTime(initialSeconds);
    }

    public int ElapsedSeconds
    {
      get
      {
        return elapsedSeconds + initialSeconds;
      }
    }

    public int InitialSeconds
    {
      set
      {
        initialSeconds = value;
      }
    }

    public void Reset()
    {
      // Only the counted seconds are cleared; the text keeps its old value until the next tick.
      elapsedSeconds = 0;
    }

    public void Start()
    {
      TimeCounter();
    }

    public void Pause()
    {
      timeUpdater.PauseCurrentStep();
    }

    public void Resume()
    {
      timeUpdater.ResumeCurrentStep();
    }

    private void UpdateTime(int seconds)
    {
      text.text = SecondsToHoursMinutesSeconds(seconds);
    }

    private string SecondsToHoursMinutesSeconds(int seconds)
    {
      // With hours, 3725 seconds shows as 01:02:05; without hours, only minutes and seconds show,
      // as 02:05.
      ts = TimeSpan.FromSeconds(seconds);
      return displayHours
        ? ts.ToString()
        : string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
    }

    private void TimeCounter()
    {
      if (timeUpdater == null)
      {
        timeUpdater = new TaskQueue(QueueTypes.Reusable);
        timeUpdater = timeUpdater.WaitFor(1f).Run(() =>
        {
          elapsedSeconds++;
          UpdateTime(elapsedSeconds + initialSeconds);
          // Calling back in reaches the else branch, which restarts the queue for the next second.
          TimeCounter();
        });
        TaskManager.AddQueue(timeUpdater);
        timeUpdater.Start();
      }
      else
      {
        timeUpdater.Restart();
      }
    }
  }
}
