/*
 * Menu item text piece that recolors its DynamicText, a component RequireComponent keeps on the
 * object, fetched on first use and then cached.
 */
using Assets.Scripts.Screens.Menus.MenuItems.pieces.Bases;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Screens.Menus.MenuItems.pieces {
	[RequireComponent(typeof(DynamicText))]
	[UsedImplicitly]
	public class MenuItemText : MenuItemPieceBase {
		private DynamicText text;

		private DynamicText Text {
			get {
				if (text.IsNull()) {
					text = GetComponent<DynamicText>();
				}

				return text;
			}
		}

		public void SetTextColor(Color color) {
			Text.color = color;
		}
	}
}
