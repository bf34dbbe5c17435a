/*
 * Gives a menu item piece a tk2dSprite, which is required on the object, fetched on first use and
 * then cached.
 */
using Assets.Scripts.System.Extensions;
using UnityEngine;

namespace Assets.Scripts.Screens.Menus.MenuItems.pieces.Bases {
	[RequireComponent(typeof(tk2dSprite))]
	public abstract class SpriteBasedMenuItemPieceBase : MenuItemPieceBase {
		private tk2dSprite sprite;
		
		public tk2dSprite Sprite {
			get {
				if (sprite.IsNull()) {
					sprite = GetComponent<tk2dSprite>();
				}
				return sprite;
			}
		}
	}
}
