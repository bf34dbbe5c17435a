/*
 * At play start, disables every Renderer on this object and its active children, leaving them
 * visible while editing.
 */
using UnityEngine;

namespace Assets.Scripts.System.misc {
	public sealed class RenderChildrenOnlyInEditor : MonoBehaviour {
		private void Awake() {
			Renderer[] childrenRenderers = this.transform.GetComponentsInChildren<Renderer>();
			foreach(Renderer childRenderer in childrenRenderers) {
				childRenderer.enabled = false;
			}
		}
	}
}
