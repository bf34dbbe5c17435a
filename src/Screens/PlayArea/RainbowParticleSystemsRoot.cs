/*
 * Runs the child particle systems only during a rainbow: begin events unpause them and end events
 * pause them.
 */
using Assets.Scripts.System;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Managers;

namespace Assets.Scripts.Screens.PlayArea
{
  public sealed class RainbowParticleSystemsRoot : ParticleSystemsRoot
  {
    private bool rainbowIsActive;

    protected override void HandleEventListeners(AddOrRemove addOrRemove)
    {
      base.HandleEventListeners(addOrRemove);

      EventsManager.Listener<OnRainbowTimeBegin>(addOrRemove, OnRainbowTimeBegin);
      EventsManager.Listener<OnRainbowTimeEnd>(addOrRemove, OnRainbowTimeEnd);
    }

    private void OnRainbowTimeBegin(OnRainbowTimeBegin e)
    {
      PauseParticleSystemsInAllChildren(false);
      rainbowIsActive = true;
    }

    private void OnRainbowTimeEnd(OnRainbowTimeEnd e)
    {
      PauseParticleSystemsInAllChildren(true);
      rainbowIsActive = false;
    }

    protected override void OnParentScreenPauseBegin()
    {
      // Screen pause and resume reach the base handlers only while a rainbow is active. Systems
      // paused by a rainbow end therefore stay paused when the screen resumes.
      if (rainbowIsActive)
      {
        base.OnParentScreenPauseBegin();
      }
    }

    protected override void OnParentScreenPauseEnd()
    {
      if (rainbowIsActive)
      {
        base.OnParentScreenPauseEnd();
      }
    }
  }
}
