/*
 * Play screen that starts the RainbowRush music, fading out the title jingle, when it becomes the
 * current screen with restartMusic set. It pauses and resumes that music with the screen and fades
 * it over one second at game over. It sends the cancel key straight to Pause and resets itself on
 * retry.
 */
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Managers;

namespace Assets.Scripts.Screens
{
  public sealed class PlayAreaScreen : GameScreenBase
  {
    /// <summary>
    /// Set by game start, game over and retry, and cleared when the music starts, so coming back
    /// from the pause screen does not restart the track.
    /// </summary>
    private bool restartMusic = true;

    public override ScreenType ScreenType
    {
      get { return ScreenType.PlayArea; }
    }

    protected override void HandleEventListeners(AddOrRemove addOrRemove)
    {
      base.HandleEventListeners(addOrRemove);

      EventsManager.Listener<OnRetry>(addOrRemove, OnRetry);
    }

    private void OnRetry(OnRetry e)
    {
      Reseted = false;
      restartMusic = true;
      Reset();
    }

    protected override void OnCancelKeyDownHandler()
    {
      MM.ScreensManager.GoToScreenImmediately(ScreenType.Pause);
    }

    protected override void Pause()
    {
      base.Pause();
      MasterAudio.PauseSoundGroup("RainbowRush");
    }

    protected override void Resume()
    {
      base.Resume();
      MasterAudio.UnpauseSoundGroup("RainbowRush");
    }

    protected override void OnGameOver()
    {
      base.OnGameOver();
      MasterAudio.FadeOutAllOfSound("RainbowRush", 1);
      restartMusic = true;
    }

    protected override void OnGameStart()
    {
      base.OnGameStart();
      restartMusic = true;
    }

    protected override void OnParentScreenActivates()
    {
      base.OnParentScreenActivates();
      if (IsCurrentScreen && restartMusic)
      {
        restartMusic = false;
        MasterAudio.FadeOutAllOfSound("TitleJingle", 0.5f);
        MasterAudio.PlaySoundAndForget("RainbowRush");
      }
    }
  }
}
