/*
 * Shared defaults: a transition time of 1, a dead zone of 0 and Intro as the first screen type.
 */
namespace Assets.Scripts.System.Constants
{
	public static class Defaults
	{
		public const float DefaultScreenTransitionTime = 1f;

		public static readonly float DefaultDeadZone = 0;
		public static readonly Enums.ScreenType InitialScreenType = Enums.ScreenType.Intro;
	}
}
