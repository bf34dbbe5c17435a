/*
 * Base for a visible part of a menu item, shown or hidden by toggling its renderer;
 * RequireComponent makes Unity add a MeshRenderer, so one is present.
 */
using Assets.Scripts.System.Bases;
using UnityEngine;

namespace Assets.Scripts.Screens.Menus.MenuItems.pieces.Bases {
	[RequireComponent(typeof(MeshRenderer))]
	public abstract class MenuItemPieceBase : MonoBehaviour {
		public void EnableItemRenderer() {
			gameObject.renderer.enabled = true;
		}

		public void DisableItemRenderer() {
			gameObject.renderer.enabled = false;
		}

		public void SetItemRendererActive(bool flag) {
			gameObject.renderer.enabled = flag;
		}

		public bool IsItemRendererActive() {
			return gameObject.renderer.enabled;
		}
	}
}
