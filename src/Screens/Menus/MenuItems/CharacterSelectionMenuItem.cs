/*
 * A character selection item that exposes its background, its text and its two state pieces, each
 * found among its children on first use and then cached.
 */
#region

using Assets.Scripts.Screens.Menus.MenuItems.Bases;
using Assets.Scripts.Screens.Menus.MenuItems.pieces;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;
using UnityEngine;

#endregion

namespace Assets.Scripts.Screens.Menus.MenuItems
{
    [UsedImplicitly]
    public sealed class CharacterSelectionMenuItem : MenuItemBase<CharacterSelectionMenuItem>
    {
        /// <summary>
        /// The getters below fill these caches lazily; they are private and not serialized, so
        /// nothing assigns them from the Inspector.
        /// </summary>
        private MenuItemBackground background;
        private MenuItemText text;
        private MenuItemSelectedState selectedState;
        private MenuItemNormalState normalState;

        /// <summary>
        /// Each getter looks up the first matching component on this object or its children
        /// whenever the cached field is null. A missing piece is therefore searched for again on
        /// every access until one is found.
        /// </summary>
        public MenuItemBackground BackgroundSprite
        {
            get
            {
                if (background.IsNull())
                {
                    background = GetComponentInChildren<MenuItemBackground>();
                }

                return background;
            }
        }

        public MenuItemText Text
        {
            get
            {
                if (text.IsNull())
                {
                    text = GetComponentInChildren<MenuItemText>();
                }

                return text;
            }
        }

        public MenuItemSelectedState SelectedState
        {
            get
            {
                if (selectedState.IsNull())
                {
                    selectedState = GetComponentInChildren<MenuItemSelectedState>();
                }

                return selectedState;
            }
        }

        public MenuItemNormalState NormalState
        {
            get
            {
                if (normalState.IsNull())
                {
                    normalState = GetComponentInChildren<MenuItemNormalState>();
                }

                return normalState;
            }
        }
    }
}
