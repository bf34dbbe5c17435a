/*
 * Runs the title menu. Items 0 to 2 open character selection, how-to-play and highscores, and the
 * item at quitIndex quits the application. On the web player the quit item is hidden and removed
 * from MenuItems, and its action is never attached. Selecting an item restores the normal text
 * color of the others and highlights its own.
 */
using Assets.Scripts.Screens.Menus.Bases;
using Assets.Scripts.Screens.Menus.MenuItems;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Screens.Menus {
	[UsedImplicitly]
	public sealed class TitleMenu : MenuBase<TitleMenuItem> {
		private bool isWebPlayer;
		/// <summary>
		/// This must match Quit's place in MenuItems.
		/// </summary>
		private int quitIndex = 3;

		protected override void MBBAwake() {
			base.MBBAwake();
			isWebPlayer          = Application.isWebPlayer;
			InitialMenuItemIndex = 0;
			ResetOnScreenChange  = true;
			if (isWebPlayer) {
				MenuItems[quitIndex].gameObject.SetActive(false);
				MenuItems.RemoveAt(quitIndex);
			}
		}
		
		
		protected override void SetupSpecificActions() {
			// Indices are fixed, so the item order in the scene decides which screen each item
			// opens.
			MenuItems[0].AddAction(MenuItemState.Active, () => {
				MM.ScreensManager.GoToScreen(ScreenType.CharacterSelection);
			});

			MenuItems[1].AddAction(MenuItemState.Active, () => {
				MM.ScreensManager.GoToScreen(ScreenType.HowToPlay);
			});

			MenuItems[2].AddAction(MenuItemState.Active, () => {
				MM.ScreensManager.GoToScreen(ScreenType.Highscores);
			});

			if(isWebPlayer) return;
			
			MenuItems[quitIndex].AddAction(MenuItemState.Active, Application.Quit);
		}

		protected override void SetupCommonActions() {
			foreach (var item in MenuItems) {
				// Copied so each lambda captures its own item.
				var localItem = item;
				item.AddAction(MenuItemState.Selected, () => {
					RunNormalActionForAllButThisItem(localItem);
					CurrentMenuItemIndex = localItem.IndexInList;
					localItem.Text.SetTextColor(MenuDefaults.GUITextHoveredColor);
				});
				item.AddAction(MenuItemState.Normal, () => {
					gameObject.SetActive(true);
					localItem.Text.SetTextColor(MenuDefaults.GUITextNormalColor);
				});
			}
		}
	}
}
