/*
 * Groups the string constants used to find and label things: layer, tag, object and audio group
 * names, name prefixes and suffixes, and child paths under the GUI camera. Most members are
 * compile-time constants; Paths are static readonly because MakePath builds them at runtime.
 */
using Assets.Scripts.System.SSUtils;

namespace Assets.Scripts.System.Constants
{
	public static class Strings
	{
		public static class Layers
		{
			public const string GUILayer = "GUILayer";
		}

		/// <summary>
		/// The Left, Right, Top, Lower and Bottom values reappear inside the limit and anchor names
		/// in ObjectNames.
		/// </summary>
		public static class Prefixes
		{
			public const string Normal = "Normal";
			public const string Left = "Left";
			public const string Right = "Right";
			public const string Top = "Top";
			public const string Lower = "Lower";
			public const string Bottom = "Bottom";
		}

		public static class Suffixes
		{
			public const string Up = "Up";

			public const string Unavailable = "Unavailable";
			/// <summary>
			/// Unity appends this text to the names of instantiated copies.
			/// </summary>
			public const string Clone = "(Clone)";
			public const string Limit = "Limit";
			public const string Anchor = "Anchor";
			public const string Mouse = "Mouse";
		}

		public static class Tags
		{
			public const string GUI = "GUI";
			/// <summary>
			/// These tags reuse object name constants, so tag and object name stay equal, for
			/// example "Player" for both.
			/// </summary>
			public const string Enemy = ObjectNames.EnemyRoot;
			public const string Player = ObjectNames.PlayerRoot;
			public const string Bomb = "Bomb";
			public const string Manager = "Manager";
			public const string MainCamera = ObjectNames.MainCamera;
			public const string GUICamera = ObjectNames.GUICamera;
			public const string EnvironmentLimits = "EnvironmentLimits";
			public const string MainCameraAnchors = "MainCameraAnchor";
			public const string GUICameraAnchors = "GUICameraAnchor";
			public const string Grouper = "Grouper";
			/// <summary>
			/// Compiles to "GUIAnchors".
			/// </summary>
			public const string GUIAnchors = GUI+"Anchors";
			public const string Colliders = "Collider";
			public const string Sprite = "Sprite";
			public const string GUINavButtonsTag = "GUINavButton";
			public const string HelperVolume = "HelperVolume";
		}

		public static class ObjectNames
		{
			/// <summary>
			/// One name per player color; their joined form is PlayerColorDependentObjectNames
			/// below.
			/// </summary>
			public const string PlayerPurple = "PlayerPurple";
			public const string PlayerYellow = "PlayerYellow";
			public const string PlayerGreen = "PlayerGreen";
			public const string PlayerRed = "PlayerRed";
			public const string PlayerOrange = "PlayerOrange";
			public const string PlayerBlue = "PlayerBlue";

			/// <summary>
			/// Six names joined with no separator into one string.
			/// </summary>
			public const string PlayerColorDependentObjectNames = PlayerPurple+PlayerYellow+PlayerGreen+PlayerRed+PlayerOrange+PlayerBlue;

			public const string Pieces = "Pieces";

			public const string MainCamera = "MainCamera";
			public const string GUICamera = "GUICamera";
			public const string PlayArea = "PlayArea";
			public const string OriginPoint = "OriginPoint";
			public const string ColliderContainer = "ColliderContainer";

			public const string MainGameObject = "Main";
			public const string PlayerRoot = "Player";
			public const string EnemyRoot = "Enemy";

			public const string ReturnButton = "Return";
			public const string ArrowRightButton = "ArrowRight";
			public const string ArrowUpButton = "ArrowUp";
			public const string ArrowLeftButton = "ArrowLeft";
			public const string ArrowDownButton = "ArrowDown";

			/// <summary>
			/// Written as literals that equal a prefix plus Suffixes.Limit, such as Left plus
			/// Limit; editing those constants does not update these.
			/// </summary>
			public const string LeftLimit = "LeftLimit";
			public const string RightLimit = "RightLimit";
			public const string BottomLimit = "BottomLimit";

			/// <summary>
			/// These equal two prefixes joined, such as Lower plus Left, but are literals and do
			/// not follow changes to Prefixes.
			/// </summary>
			public const string LowerLeftAnchor = "LowerLeft";
			public const string TopLeftAnchor = "TopLeft";
			public const string LowerRightAnchor = "LowerRight";
			public const string TopRightAnchor = "TopRight";

			public const string Star = "Star";
			public const string Moon = "Moon";
			public const string Cloud = "Cloud";
		}

		/// <summary>
		/// The paths hang from the GUI camera name, with the buttons parent holding the return and
		/// arrow button names.
		/// </summary>
		public static class Paths
		{
			/// <summary>
			/// ButtonsParent must stay first: static readonly fields initialize in text order and
			/// the paths below read it.
			/// </summary>
			public static readonly string ButtonsParent = SSUtils.SSStringUtils.Path.MakePath(ObjectNames.GUICamera, "/GUI/Buttons");
			/// <summary>
			/// Each button path is the buttons parent combined with the matching ObjectNames entry.
			/// </summary>
			public static readonly string ReturnButton = SSUtils.SSStringUtils.Path.MakePath(ButtonsParent, ObjectNames.ReturnButton);

			public static readonly string ArrowRightButton = SSUtils.SSStringUtils.Path.MakePath(ButtonsParent, ObjectNames.ArrowRightButton);
			public static readonly string ArrowUpButton = SSUtils.SSStringUtils.Path.MakePath(ButtonsParent, ObjectNames.ArrowUpButton);
			public static readonly string ArrowLeftButton = SSUtils.SSStringUtils.Path.MakePath(ButtonsParent, ObjectNames.ArrowLeftButton);
			public static readonly string ArrowDownButton = SSUtils.SSStringUtils.Path.MakePath(ButtonsParent, ObjectNames.ArrowDownButton);
		}

		public static class AudioGroups
		{
			/// <summary>
			/// Each value equals its member name.
			/// </summary>
			public const string OnPlayerBoost = "OnPlayerBoost";
			public const string OnPlayerBomb = "OnPlayerBomb";
			public const string OnPlayerHitByEnemy = "OnPlayerHitByEnemy";
			public const string OnPlayerHitByEnemyWhileImmortal = "OnPlayerHitByEnemyWhileImmortal";
			public const string OnEnemyHitPlayer = "OnEnemyHitPlayer";
			public const string GotBomb = "GotBomb";
			public const string GotHealingDye = "GotHealingDye";
			public const string GotShrinker = "GotShrinker";
			public const string GotUltimateDye = "GotUltimateDye";
			public const string BackgroundWind = "BackgroundWind";
			public const string GameStart = "GameStart";
			public const string TitleJingle = "TitleJingle";
			public const string RainbowRush = "RainbowRush";
			public const string RainbowAppears = "RainbowAppears";
			public const string PointsCounterNoise = "PointsCounterNoise";
		}
	}
}
