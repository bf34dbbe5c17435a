/*
 * Player size and movement defaults plus one opaque background color per player color.
 */
using UnityEngine;

namespace Assets.Scripts.System.Constants
{
	public static class PlayerDefaults
	{
		/// <summary>
		/// Full width and InitialSize share the value 114; changing one does not change the other.
		/// </summary>
		public const float DefaultFullWidth=114;
		public const float DefaultFullHeight = 35;
		public const float InitialSize = 114f;
		public const float PlayerMovementPadding = 1;

		/// <summary>
		/// All six colors use alpha 255.
		/// </summary>
		public static readonly Color32 MurasakiBgColor = new Color32(132, 85, 162, 255);
		public static readonly Color32 KiiroBgColor = new Color32(245, 238, 55, 255);
		public static readonly Color32 AkaBgColor = new Color32(238, 58, 51, 255);
		public static readonly Color32 MidoriBgColor = new Color32(182, 212, 51, 255);
		public static readonly Color32 OreinjiBgColor = new Color32(243, 118, 49, 255);
		public static readonly Color32 AoBgColor = new Color32(81, 86, 166, 255);
	}
}
