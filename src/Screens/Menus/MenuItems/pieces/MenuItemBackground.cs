/*
 * Background menu item piece: a sprite-based piece that adds nothing to its base.
 */
using Assets.Scripts.Screens.Menus.MenuItems.pieces.Bases;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Screens.Menus.MenuItems.pieces {
	[UsedImplicitly]
	public class MenuItemBackground : SpriteBasedMenuItemPieceBase {
	}
}
