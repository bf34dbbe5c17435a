/*
 * A how-to-play menu with a single Active action: the item first in name order goes back to the
 * title screen. Every item is given two styling actions. Selected puts all others in Normal,
 * points CurrentMenuItemIndex at it and switches it to the hovered text color and selected
 * renderer. Normal brings back the default text color and the normal renderer.
 */
#region

using Assets.Scripts.Screens.Menus.Bases;
using Assets.Scripts.Screens.Menus.MenuItems;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using JetBrains.Annotations;
using UnityEngine;

#endregion

namespace Assets.Scripts.Screens.Menus
{
    public sealed class HowToPlayMenu : MenuBase<HowToPlayMenuItem>
    {

        [SerializeField]
        [UsedImplicitly]
        protected override void SetupSpecificActions()
        {
            // BACK TO TITLE
            MenuItems[0].AddAction(MenuItemState.Active, () => MM.ScreensManager.GoToScreen(ScreenType.Title));
        }

        protected override void SetupCommonActions()
        {
            foreach (var menuItem in MenuItems)
            {
                // Each lambda captures its own item through this copy.
                var item = menuItem;

                item.AddAction(MenuItemState.Selected, () =>
                                                       {
                                                           // Clears the previously selected item before this
                                                           // one takes the selected look.
                                                           RunNormalActionForAllButThisItem(item);
                                                           CurrentMenuItemIndex = item.IndexInList;
                                                           item.Text.SetTextColor(MenuDefaults
                                                                                      .WhiteBgDefaultMenutextHoveredColor);

                                                           item.SelectedState.EnableItemRenderer();
                                                           item.NormalState.DisableItemRenderer();
                                                       });

                // Also triggered on every other item each time one item becomes selected.
                item.AddAction(MenuItemState.Normal, () =>
                                                     {
                                                         item.Text.SetTextColor(MenuDefaults
                                                                                    .WhiteBgDefaultMenuTextColor);

                                                         item.SelectedState.DisableItemRenderer();
                                                         item.NormalState.EnableItemRenderer();
                                                     });
            }
        }
    }
}
