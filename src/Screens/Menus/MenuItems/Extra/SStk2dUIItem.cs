/*
 * Routes tk2d UI input to the owning menu item: a click runs the Active action, hover runs
 * Selected and hover-out runs Normal. Each handler runs the base handler first, and all three do
 * nothing while the cameras are transitioning.
 */
using Assets.Scripts.Screens.Menus.Bases;
using Assets.Scripts.System.Constants.Enums;

namespace Assets.Scripts.Screens.Menus.MenuItems.Extra {
	internal class SStk2dUIItem : SStk2dUIItemBase {
		protected override void OnClickHandler() {
			if (CamerasTransitioner.IsTransitioning) {
				return;
			}
			base.OnClickHandler();
			menuItem.RunActionForState(MenuItemState.Active);
		}

		protected override void OnHoverOverHandler() {
			if (CamerasTransitioner.IsTransitioning) {
				return;
			}
			base.OnHoverOverHandler();
			menuItem.RunActionForState(MenuItemState.Selected);
		}

		protected override void OnHoverOutHandler() {
			if (CamerasTransitioner.IsTransitioning) {
				return;
			}
			base.OnHoverOutHandler();
			menuItem.RunActionForState(MenuItemState.Normal);
		}
	}
}
