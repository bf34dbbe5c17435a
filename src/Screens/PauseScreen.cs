/*
 * Pause screen that shows its pause menu at start and sends the cancel key back to the PlayArea
 * screen, except after a game over. The game-over flag is set by OnGameOver events and cleared by
 * OnGameStart events, both subscribed in HandleEventListeners.
 */
using Assets.Scripts.Screens.Menus;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Managers;

namespace Assets.Scripts.Screens
{
  using JetBrains.Annotations;
  using UnityEngine;

  public sealed class PauseScreen : GameScreenBase
  {
    [UsedImplicitly, SerializeField]
    private PauseMenu pauseMenu;

    /// <summary>
    /// True between a game over and the next game start. While it is true, the cancel key does
    /// nothing here.
    /// </summary>
    private bool gameOver;

    public override ScreenType ScreenType
    {
      get { return ScreenType.Pause; }
    }

    protected override void MBBStart()
    {
      base.MBBStart();
      pauseMenu.gameObject.SetActive(true);
    }

    protected override StandardEventsTypesToListen StandardEventsToListen
    {
      get
      {
        return StandardEventsTypesToListen.GameOver | StandardEventsTypesToListen.GameStart
          | StandardEventsTypesToListen.ScreenChange;
      }
    }

    protected override void HandleEventListeners(AddOrRemove addOrRemove)
    {
      base.HandleEventListeners(addOrRemove);

      EventsManager.Listener<OnGameOver>(addOrRemove, OnGameOver);
      EventsManager.Listener<OnGameStart>(addOrRemove, OnGameStart);
    }

    private void OnGameOver(OnGameOver e)
    {
      gameOver = true;
    }

    private void OnGameStart(OnGameStart e)
    {
      gameOver = false;
    }

    protected override void OnCancelKeyDownHandler()
    {
      if (gameOver) return;
      MM.ScreensManager.GoToScreen(ScreenType.PlayArea);
    }
  }
}
