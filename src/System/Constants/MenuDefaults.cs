/*
 * Menu text colors by state. The main menu text shares RGB 45,45,45 and differs only in alpha: 255
 * hovered, 140 normal, 50 disabled, and 0 for character selection normal text, which makes it
 * fully transparent. Pause menu colors brighten toward opaque white when hovered.
 */
using UnityEngine;

namespace Assets.Scripts.System.Constants
{
	public static class MenuDefaults
	{
		public static readonly Color32 GUITextHoveredColor = new Color32(45, 45, 45, 255);
		public static readonly Color32 GUITextNormalColor = new Color32(45, 45, 45, 140);
		public static readonly Color32 GUITextDisabledColor = new Color32(45, 45, 45, 50);
		public static readonly Color32 CharacterSelectionMenuTextNormalColor = new Color32(45, 45, 45, 0);
		public static readonly Color32 GUITextCharacterSelectionMenuHoveredColor = new Color32(45, 45, 45, 255);

		public static readonly Color32 PauseMenutextNormalColor = new Color32(180, 180, 180, 180);
		public static readonly Color32 PauseMenutextDisabledColor = new Color32(150, 150, 150, 50);
		public static readonly Color32 PauseMenutextHoveredColor = new Color32(255, 255, 255, 255);

		public static readonly Color32 WhiteBgDefaultMenuTextColor = new Color32(210, 210, 210, 255);
		public static readonly Color32 WhiteBgDefaultMenutextHoveredColor = new Color32(0, 0, 0, 255);
	}
}
