/*
 * Normal-state menu item piece; all of its behavior comes from the sprite-based base.
 */
using Assets.Scripts.Screens.Menus.MenuItems.pieces.Bases;
using JetBrains.Annotations;

namespace Assets.Scripts.Screens.Menus.MenuItems.pieces {
	[UsedImplicitly]
	public class MenuItemNormalState : SpriteBasedMenuItemPieceBase {
	}
}
