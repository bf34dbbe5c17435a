/*
 * Inspector settings for a wire-cube gizmo: toggles for drawing when unselected and for a center
 * sphere, plus default green selected and black unselected colors.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.System.misc {
	public sealed class DrawWireCubeGizmo: MonoBehaviour {
		#region inspector parameters
		[UsedImplicitly] public bool DrawWhenUnselected;
		[UsedImplicitly] public bool DrawCenterSphere;
		[UsedImplicitly] public Color SelectedColor = Color.green;
		[UsedImplicitly] public Color UnselectedColor = Color.black;
		#endregion
	}
}
