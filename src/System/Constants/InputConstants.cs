/*
 * Maps each input KeyCode to the name string used for it and lists the keys treated as processed.
 * Key names are compile-time constants; the key list and count are copied from the map when the
 * class initializes.
 */
using System;
using System.Collections.Generic;
using KeyCode = Assets.Scripts.System.Constants.Enums.KeyCode;

namespace Assets.Scripts.System.Constants
{
	public static class InputConstants
	{
		/// <summary>
		/// Slow and the three mouse buttons are mapped below but left out of this list.
		/// </summary>
		public static readonly List<KeyCode> ProcessedKeys = new List<KeyCode> { KeyCode.HorizontalAxis, KeyCode.VerticalAxis, KeyCode.ActionKey, KeyCode.CancelKey, KeyCode.ShrinkKey, KeyCode.BombKey };
		/// <summary>
		/// A duplicate key here would make Add throw during type initialization.
		/// </summary>
		public static readonly Dictionary<int, string> KeyCodeToKeyName = new Dictionary<int, string>
		{
			{(int) KeyCode.HorizontalAxis, KeyNames.Horizontal}, //0
			{(int) KeyCode.VerticalAxis, KeyNames.Vertical}, //1
			{(int) KeyCode.ActionKey, KeyNames.Action}, //2
			{(int) KeyCode.CancelKey, KeyNames.Cancel}, //3
			{(int) KeyCode.ShrinkKey, KeyNames.Shrink}, //4
			{(int) KeyCode.SlowKey, KeyNames.Slow}, //5
			{(int) KeyCode.BombKey, KeyNames.Bomb}, //6
			{(int) KeyCode.LeftMouse, KeyNames.LeftMouse}, //7
			{(int) KeyCode.RightMouse, KeyNames.RightMouse}, //8
			{(int) KeyCode.MiddleMouse, KeyNames.MiddleMouse} //9
		};

		/// <summary>
		/// Must stay below the map, since static fields initialize in text order.
		/// </summary>
		public static readonly List<int> KeyCodesList = new List<int>(KeyCodeToKeyName.Keys);
		public static int TotalKeyCodes = KeyCodesList.Count;

		public static class KeyNames
		{
			public const string Horizontal = "Horizontal";
			public const string Vertical = "Vertical";
			public const string Action = "Action";
			public const string Cancel = "Cancel";
			public const string Shrink = "Shrink";
			public const string Slow = "Slow";
			public const string Bomb = "Bomb";
			/// <summary>
			/// Mouse buttons are named by digit strings, not words.
			/// </summary>
			public const string LeftMouse = "0";
			public const string RightMouse = "1";
			public const string MiddleMouse = "2";
			/// <summary>
			/// Joined with no separator; AllMouseButtons, for example, is "012".
			/// </summary>
			public const string AllAxis = Horizontal+Vertical;
			public const string AllKeys = Action+Cancel+Shrink+Slow+Bomb;
			public const string AllMouseButtons = LeftMouse+RightMouse+MiddleMouse;
		}
	}
}
