/*
 * The character selection menu has six color items and one back item, which MenuBase finds in name
 * order. Common actions style each item. The item whose name contains BackToTitle switches text
 * colors and renderers. Each color item takes its background color from its list position and,
 * when selected, matching text and full-alpha child sprites, or half alpha otherwise. The Active
 * actions map indexes 0 to 5 to player colors and index 6 to the title screen. Choosing a color
 * stores it in a static field, raises a player-change event, switches to the play area and raises
 * game start.
 */
#region

using Assets.Scripts.Screens.Menus.Bases;
using Assets.Scripts.Screens.Menus.MenuItems;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers;
using JetBrains.Annotations;
using UnityEngine;

#endregion

namespace Assets.Scripts.Screens.Menus
{
    [UsedImplicitly]
    public sealed class CharacterSelectionMenu : MenuBase<CharacterSelectionMenuItem>
    {
        /// <summary>
        /// Static, so it is shared by all instances and readable without one; PlayerSelected sets
        /// it.
        /// </summary>
        public static PlayerColor CurrentPlayerColor;

        /// <summary>
        /// CreateEvents creates both event objects once, and every selection reuses them.
        /// </summary>
        private OnGameStart onGameStart;

        private OnPlayerChange onPlayerChange;

            protected override void MBBAwake()
            {
                // Index 1 is the Yellow item in the name order, so it is selected first: set
                // before base.MBBAwake, whose Init selects the initial item.
                InitialMenuItemIndex = 1;
                // Keeps the last highlighted character when the screen is shown again, instead of
                // returning to index 1.
                ResetOnScreenChange = false;

                base.MBBAwake();
            }

            /// <summary>
            /// Needs at least seven items. The index-to-color pairs here and in
            /// RightBackgroundColor must agree, because both depend on the name order.
            /// </summary>
            protected override void SetupSpecificActions()
            {
                // PURPLE
                MenuItems[0].AddAction(MenuItemState.Active, () => PlayerSelected(PlayerColor.Purple));

                // YELLOW
                MenuItems[1].AddAction(MenuItemState.Active, () => PlayerSelected(PlayerColor.Yellow));

                // RED
                MenuItems[2].AddAction(MenuItemState.Active, () => PlayerSelected(PlayerColor.Red));

                // GREEN
                MenuItems[3].AddAction(MenuItemState.Active, () => PlayerSelected(PlayerColor.Green));

                // ORANGE
                MenuItems[4].AddAction(MenuItemState.Active, () => PlayerSelected(PlayerColor.Orange));

                // BLUE
                MenuItems[5].AddAction(MenuItemState.Active, () => PlayerSelected(PlayerColor.Blue));

                // R_MENU/Back
                MenuItems[6].AddAction(MenuItemState.Active, () => MM.ScreensManager.GoToScreen(ScreenType.Title));

            }

            /// <summary>
            /// The color is written to the reused event and to the static field before the
            /// player-change event is raised. Game start is raised only after the screen change is
            /// requested.
            /// </summary>
            private void PlayerSelected(PlayerColor color)
            {
                onPlayerChange.Color = color;
                CurrentPlayerColor = color;
                EventsManager.Raise(onPlayerChange);
                MM.ScreensManager.GoToScreen(ScreenType.PlayArea);
                EventsManager.Raise(onGameStart);
            }

            /// <summary>
            /// Each lambda captures a per-iteration copy of the item, so every action works on its
            /// own item. Selected actions also reset all other items to Normal and move
            /// CurrentMenuItemIndex, keeping the keyboard cursor on whichever item was selected
            /// last.
            /// </summary>
            protected override void SetupCommonActions()
            {
                foreach (var menuItem in MenuItems)
                {
                    if (menuItem.name.Contains("BackToTitle"))
                    {
                        // The back item keeps fixed text colors and gets no background color or
                        // alpha change.
                        var backToTitleButton = menuItem;

                        backToTitleButton.AddAction(MenuItemState.Selected, () =>
                                                                         {
                                                                             RunNormalActionForAllButThisItem(
                                                                                 backToTitleButton);
                                                                             CurrentMenuItemIndex =
                                                                                 backToTitleButton.IndexInList;
                                                                             backToTitleButton.Text.SetTextColor(MenuDefaults
                                                                                                   .WhiteBgDefaultMenutextHoveredColor);

                                                                             backToTitleButton.SelectedState.EnableItemRenderer();
                                                                             backToTitleButton.NormalState.DisableItemRenderer();
                                                                         });

                        backToTitleButton.AddAction(MenuItemState.Normal,
                                                    () =>
                                                    {
                                                        backToTitleButton.Text.SetTextColor(MenuDefaults
                                                                          .WhiteBgDefaultMenuTextColor);

                                                        backToTitleButton.SelectedState.DisableItemRenderer();
                                                        backToTitleButton.NormalState.EnableItemRenderer();
                                                    }
                            );
                    }
                    else
                    {
                        var item = menuItem;

                        item.AddAction(MenuItemState.Selected, () =>
                                                               {
                                                                   RunNormalActionForAllButThisItem(item);

                                                                   CurrentMenuItemIndex = item.IndexInList;

                                                                   item.BackgroundSprite.Sprite.color = RightBackgroundColor(item);
                                                                   // The text takes the background color just assigned,
                                                                   // so selected text matches its item's color.
                                                                   item.Text.SetTextColor(item.BackgroundSprite.Sprite.color);

                                                                   item.SelectedState.EnableItemRenderer();
                                                                   item.NormalState.DisableItemRenderer();

                                                                   // Full alpha marks the selected item; the Normal
                                                                   // action dims every child sprite to 0.5, including
                                                                   // any sprite on the item itself.
                                                                   SetAllChildSpritesToThisAlpha(item, 1);

                                                               });

                        item.AddAction(MenuItemState.Normal,
                                       () =>
                                       {
                                           item.BackgroundSprite.Sprite.color = RightBackgroundColor(item);

                                           // Here gameObject is the menu's own GameObject, not the
                                           // item's.
                                           gameObject.SetActive(true);

                                           item.Text.SetTextColor(
                                               MenuDefaults.CharacterSelectionMenuTextNormalColor);

                                           item.SelectedState.DisableItemRenderer();
                                           item.NormalState.EnableItemRenderer();

                                           SetAllChildSpritesToThisAlpha(item, 0.5f);
                                       });
                    }
                }
            }

            private void SetAllChildSpritesToThisAlpha(CharacterSelectionMenuItem menuItem, float a)
            {
                var sprites = menuItem.transform.GetComponentsInChildren<tk2dSprite>();
                foreach (var s in sprites)
                {
                    s.SetAlpha(a);
                }
            }

            /// <summary>
            /// Indexes 0 to 5 map to the six PlayerDefaults background colors in the same order as
            /// SetupSpecificActions; any other index gives Color.red. For example, index 1, the
            /// initially selected item, gets KiiroBgColor.
            /// </summary>
            private static Color32 RightBackgroundColor(CharacterSelectionMenuItem menuItem)
            {
                /*ORDER MATTERS!*/
                switch (menuItem.IndexInList)
                {
                    case 0:
                        return PlayerDefaults.MurasakiBgColor;
                    case 1:
                        return PlayerDefaults.KiiroBgColor;
                    case 2:
                        return PlayerDefaults.AkaBgColor;
                    case 3:
                        return PlayerDefaults.MidoriBgColor;
                    case 4:
                        return PlayerDefaults.OreinjiBgColor;
                    case 5:
                        return PlayerDefaults.AoBgColor;
                    default:
                        return Color.red;
                }
            }

        protected override void CreateEvents()
        {
            base.CreateEvents();

            onGameStart = new OnGameStart();
            onPlayerChange = new OnPlayerChange(this);
        }
    }
}
