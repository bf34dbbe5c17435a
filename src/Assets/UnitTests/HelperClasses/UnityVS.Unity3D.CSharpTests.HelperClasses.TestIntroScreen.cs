/*
 * A screen subclass whose only added behavior is reporting ScreenType.Intro as its type.
 */
using Assets.Scripts.Screens;
using Assets.Scripts.System.Constants.Enums;

namespace Assets.UnitTests.HelperClasses {
	public class testIntroScreen : GameScreenBase {
		public override ScreenType ScreenType {
			get { return ScreenType.Intro; }
		}
	}
}
