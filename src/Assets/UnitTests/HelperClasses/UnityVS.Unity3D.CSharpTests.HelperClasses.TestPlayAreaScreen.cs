/*
 * A screen subclass whose only added behavior is reporting ScreenType.PlayArea as its screen type.
 */
using Assets.Scripts.Screens;
using Assets.Scripts.System.Constants.Enums;

namespace Assets.UnitTests.HelperClasses {
    public class testPlayAreaScreen : GameScreenBase {
        public override ScreenType ScreenType {
            get { return ScreenType.PlayArea; }
        }
    }
}
