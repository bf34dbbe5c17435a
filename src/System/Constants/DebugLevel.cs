namespace Assets.Scripts.System.Constants
{
	/// <summary>
	/// None is the lowest and Disabled the highest value; both are bounds, not message levels.
	/// </summary>
	public enum DebugLevel
	{
		None = 0,
		Error = 1,
		Warning = 2,
		Info = 3,
		InitializationPoints = 4,
		VerboseInfo = 5,
		Disabled = 6
	}

	public static class DebugLevelExtensions
	{
		/// <summary>
		/// A level passes when it is a message level, current is neither None nor Disabled, and
		/// the level is no higher than current.
		/// </summary>
		public static bool LevelAllows(this DebugLevel current, DebugLevel level)
		{
			return level > DebugLevel.None
			       && level < DebugLevel.Disabled
			       && current != DebugLevel.None
			       && current != DebugLevel.Disabled
			       && level <= current;
		}
	}
}
