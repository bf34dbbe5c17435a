using System;

namespace Assets.Scripts.System.Constants.Enums
{
	/// <summary>
	/// One value per screen; used as dictionary keys, so the values must stay distinct.
	/// </summary>
	public enum ScreenType
	{
		Intro,
		Title,
		CharacterSelection,
		HowToPlay,
		Highscores,
		PlayArea,
		Pause
	}

	public enum AddOrRemove
	{
		Add,
		Remove
	}

	/// <summary>
	/// The game's own key codes. The numbers are fixed and contiguous from zero: handlers loop
	/// over (KeyCode) i and InputConstants indexes its tables by (int) key.
	/// </summary>
	public enum KeyCode
	{
		HorizontalAxis = 0,
		VerticalAxis = 1,
		ActionKey = 2,
		CancelKey = 3,
		ShrinkKey = 4,
		SlowKey = 5,
		BombKey = 6,
		LeftMouse = 7,
		RightMouse = 8,
		MiddleMouse = 9
	}

	public enum KeyEvent
	{
		Down,
		Up
	}

	public enum KeyHoldTrigger
	{
		Once,
		Repeating
	}

	public enum MenuItemState
	{
		Normal,
		Selected,
		Active
	}

	/// <summary>
	/// The names are parsed from object names and used in sprite names, so they must keep this
	/// spelling. Purple is first, so it is the colour before one is chosen.
	/// </summary>
	public enum PlayerColor
	{
		Purple,
		Yellow,
		Red,
		Green,
		Orange,
		Blue
	}

	public enum PlayerSizes
	{
		Quarter = 0,
		Half = 1,
		Full = 2
	}

	/// <summary>
	/// A bit set: each state, Normal included, has its own non-zero bit, so a face matches only
	/// through (state &amp; faceType) == faceType with its own bit.
	/// </summary>
	[Flags]
	public enum PlayerStates
	{
		Normal = 1,
		Happy = 2,
		Sad = 4,
		Boost = 8,
		Hit = 16,
		Dead = 32,
		UltimateHappy = 64
	}

	public enum ScreenState
	{
		Normal = 0,
		Paused
	}

	/// <summary>
	/// The numbers are used as a sign.
	/// </summary>
	public enum HorizontalMovementDirection
	{
		Left = -1,
		None = 0,
		Right = 1
	}

	public enum HorizontalPosition
	{
		Left,
		Right
	}

	public enum SGOPieceType
	{
		Relative,
		Absolute
	}

	public enum Camera
	{
		MainCamera,
		GUICamera
	}

	public enum Active
	{
		No,
		Yes
	}

	public enum Anchors
	{
		LowerLeft,
		LowerMiddle,
		LowerRight,
		MiddleRight,
		TopRight,
		TopMiddle,
		TopLeft,
		MiddleLeft
	}
}
