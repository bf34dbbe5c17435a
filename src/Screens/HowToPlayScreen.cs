/*
 * How-to-play screen: reports ScreenType.HowToPlay and adds nothing but a cancel-key handler that
 * returns to Title.
 */
namespace Assets.Scripts.Screens
{
    using global::System.Collections.Generic;
    using global::System.Diagnostics.CodeAnalysis;
    using Assets.Scripts.System;
    using Assets.Scripts.System.Constants;
    using Assets.Scripts.System.Constants.Enums;
    using Assets.Scripts.System.Managers;
    using Assets.Scripts.Tutorial.Tutorials;
    using JetBrains.Annotations;
    using UnityEngine;

    public sealed class HowToPlayScreen : GameScreenBase
    {
        public override ScreenType ScreenType
        {
            get { return ScreenType.HowToPlay; }
        }

        /// <summary>
        /// GameScreenBase already registered this virtual handler for cancel-key-down in
        /// CreateEvents, so overriding it is all that is needed here.
        /// </summary>
        [SuppressMessage("ReSharper", "SuggestVarOrType_Elsewhere")]
        [SuppressMessage("ReSharper", "SuggestVarOrType_BuiltInTypes")]
        [SuppressMessage("ReSharper", "SuggestVarOrType_SimpleTypes")]
        protected override void OnCancelKeyDownHandler()
        {
            MM.ScreensManager.GoToScreen(ScreenType.Title);
        }
    }
}
