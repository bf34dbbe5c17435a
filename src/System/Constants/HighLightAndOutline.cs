/*
 * Constants for highlight and outline drawing: colors, an occlusion object offset, and depth, clip
 * and layer values for a vector camera.
 */
using UnityEngine;

namespace Assets.Scripts.System.Constants
{
	public static class HighLightAndOutline
	{
		public static readonly Vector3 OcclusionGameObjectLocalPosition = new Vector3(0, 0, -8f);

		public static readonly Color DefaultOutlineColor = Color.green;
		public static readonly Color DefaultHighlightColor = new Color(0f, 255f, 0f, 0.08f);

		public static readonly int VectorCameraDepth = 8;

		/// <summary>
		/// The clip range runs from -10 to 10, so the occlusion offset at z -8 lies inside it.
		/// </summary>
		public static readonly int VectorCameraNearClipPlane = -10;
		public static readonly int VectorCameraFarClipPlane = 10;
		public static readonly int Layer = 31;
		public static readonly int OcclusionLayer = 31;
	}
	}
