/*
 * Holds the build version string, joined from two literals at compile time.
 */
using JetBrains.Annotations;

namespace Assets.Scripts.System.Constants
{
	[UsedImplicitly]
	internal class Build
	{
		public const string Version = "0.0." + "1.18";
	}
}
