/*
 * Highscores screen: reports ScreenType.Highscores as its type and answers the cancel key, which
 * GameScreenBase binds on creation, by going to the Title screen.
 */
namespace Assets.Scripts.Screens
{
    using global::System.Diagnostics.CodeAnalysis;
    using Assets.Scripts.System.Constants.Enums;
    using JetBrains.Annotations;

    public sealed class HighscoresScreen : GameScreenBase
    {
        public override ScreenType ScreenType
        {
            get { return ScreenType.Highscores; }
        }

        [SuppressMessage("ReSharper", "SuggestVarOrType_Elsewhere")]
        [SuppressMessage("ReSharper", "SuggestVarOrType_BuiltInTypes")]
        [SuppressMessage("ReSharper", "SuggestVarOrType_SimpleTypes")]
        protected override void OnCancelKeyDownHandler()
        {
            MM.ScreensManager.GoToScreen(ScreenType.Title);
        }
    }
}
