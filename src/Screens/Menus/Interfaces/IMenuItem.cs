using Assets.Scripts.System.Constants.Enums;

namespace Assets.Scripts.Screens.Menus.Interfaces
{
    public interface IMenuItem
    {
        void RunActionForState(MenuItemState state);
    }
}
