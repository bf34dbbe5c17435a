/*
 * A how-to-play menu item whose text, selected state and normal state are fetched from its
 * children the first time they are read and then kept.
 */
#region

using Assets.Scripts.Screens.Menus.MenuItems.Bases;
using Assets.Scripts.Screens.Menus.MenuItems.pieces;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;

#endregion

namespace Assets.Scripts.Screens.Menus.MenuItems {
	[UsedImplicitly]
	public sealed class HowToPlayMenuItem : MenuItemBase<HowToPlayMenuItem> {
		private MenuItemText            text;
		private MenuItemSelectedState selectedState;
		private MenuItemNormalState     normalState;

		/// <summary>
		/// While no MenuItemText has been found, every read searches the children again.
		/// </summary>
		public MenuItemText Text {
			get {
				if (text.IsNull()) {
					text = GetComponentInChildren<MenuItemText>();
				}
				return text;
			}
		}

		public MenuItemSelectedState SelectedState {
			get {
				if (selectedState.IsNull()) {
					selectedState = GetComponentInChildren<MenuItemSelectedState>();
				}
				return selectedState;
			}
		}

		public MenuItemNormalState NormalState {
			get {
				if (normalState.IsNull()) {
					normalState = GetComponentInChildren<MenuItemNormalState>();
				}
				return normalState;
			}
		}
	}
}
