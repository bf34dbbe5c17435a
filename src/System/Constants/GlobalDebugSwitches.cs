/*
 * Fixes the global debug level at Error and derives each on/off switch from it through
 * LevelAllows.
 */
namespace Assets.Scripts.System.Constants
{
	// ReSharper disable InconsistentNaming
	public static class GlobalDebugSwitches
	{
		public static readonly DebugLevel GlobalDebugLevel = DebugLevel.Error;
		public static readonly bool VerboseDebugInfo = GlobalDebugLevel.LevelAllows(DebugLevel.VerboseInfo);

		public static readonly bool DebugErrorsEnabled = GlobalDebugLevel.LevelAllows(DebugLevel.Error);
		public static readonly bool DebugWarningsEnabled = GlobalDebugLevel.LevelAllows(DebugLevel.Warning);
		public static readonly bool DebugInfoEnabled = GlobalDebugLevel.LevelAllows(DebugLevel.Info);

		/// <summary>
		/// Static fields initialize in text order, so DebugInfoEnabled must stay above the two
		/// fields that copy it or they would read false.
		/// </summary>
		public static readonly bool ShowScriptsExecutionTime = DebugInfoEnabled;
		public static readonly bool InitializationPoints = DebugInfoEnabled;
	}
}
