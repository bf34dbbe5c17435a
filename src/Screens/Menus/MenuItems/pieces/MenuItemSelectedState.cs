/*
 * Selected-state menu item piece; it inherits everything from the sprite-based base.
 */
using Assets.Scripts.Screens.Menus.MenuItems.pieces.Bases;
using JetBrains.Annotations;

namespace Assets.Scripts.Screens.Menus.MenuItems.pieces {
	[UsedImplicitly]
	public class MenuItemSelectedState : SpriteBasedMenuItemPieceBase {
	}
}
