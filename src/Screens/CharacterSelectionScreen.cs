/*
 * Character-selection screen: reports ScreenType.CharacterSelection and, on the cancel key
 * registered by GameScreenBase, goes to the Title screen.
 */
namespace Assets.Scripts.Screens
{
    using global::System.Diagnostics.CodeAnalysis;
    using Assets.Scripts.System.Constants.Enums;
    using Screens.Menus;
    using JetBrains.Annotations;
    using UnityEngine;

    public sealed class CharacterSelectionScreen : GameScreenBase
    {
        [UsedImplicitly, SerializeField] private CharacterSelectionMenu characterSelectionMenu;

        public override ScreenType ScreenType
        {
            get { return ScreenType.CharacterSelection; }
        }

        [SuppressMessage("ReSharper", "SuggestVarOrType_Elsewhere")]
        [SuppressMessage("ReSharper", "SuggestVarOrType_BuiltInTypes")]
        [SuppressMessage("ReSharper", "SuggestVarOrType_SimpleTypes")]
        protected override void OnCancelKeyDownHandler()
        {
            // Overrides the virtual handler the base bound to cancel-key-down, so pressing cancel
            // here leaves for Title.
            MM.ScreensManager.GoToScreen(ScreenType.Title);
        }
    }
}
