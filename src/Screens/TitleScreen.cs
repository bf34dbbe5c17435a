/*
 * Title screen that plays the TitleJingle sound the first time it activates as the current screen.
 * The flag keeps later activations silent for this object's lifetime.
 */
using Assets.Scripts.Screens.Menus;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Screens
{
  public sealed class TitleScreen : GameScreenBase
  {
    private bool playedIntroJingle;

    [SerializeField, UsedImplicitly]
    private TitleMenu titleMenu;

    public override ScreenType ScreenType
    {
      get
      {
        return ScreenType.Title;
      }
    }

    protected override void OnParentScreenActivates()
    {
      base.OnParentScreenActivates();
      if (IsCurrentScreen && !playedIntroJingle)
      {
        playedIntroJingle = true;
        MasterAudio.PlaySoundAndForget("TitleJingle");
      }

    }
  }
}
