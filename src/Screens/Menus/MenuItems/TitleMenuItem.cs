/*
 * Title menu item that exposes its child MenuItemText, searching with GetComponentInChildren only
 * while the cached field is null.
 */
using Assets.Scripts.Screens.Menus.MenuItems.Bases;
using Assets.Scripts.Screens.Menus.MenuItems.pieces;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;

namespace Assets.Scripts.Screens.Menus.MenuItems {
	[UsedImplicitly]
	public sealed class TitleMenuItem : MenuItemBase<TitleMenuItem> {
		[UsedImplicitly] private MenuItemText text;

		public MenuItemText Text {
			get {
				if (text.IsNull()) {
					text = GetComponentInChildren<MenuItemText>();
				}
				return text;
			}
		}
	}
}
