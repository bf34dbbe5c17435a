#region

using Assets.Scripts.Screens.Menus.MenuItems.Bases;
using Assets.Scripts.Screens.Menus.MenuItems.pieces;
using JetBrains.Annotations;

#endregion

namespace Assets.Scripts.Screens.Menus.MenuItems
{
    public sealed class HowToPlayMenuItem : MenuItemBase<HowToPlayMenuItem>
    {

        /// <summary>
        /// These have private setters that nothing in this class assigns, so they stay null unless
        /// set elsewhere.
        /// </summary>
        public MenuItemText Text { get; private set; }
        public MenuItemSelectedState SelectedState { get; private set; }
        public MenuItemNormalState NormalState { get; private set; }
    }
}
