/*
 * Pointer-press event. The PointerInput goes both to ClickEventBase's constructor and to Sender.
 */
using Assets.Scripts.System.Events.Bases;
using Assets.Scripts.System.Managers;

namespace Assets.Scripts.System.Events.Input.Clicks
{
    public class OnClickDown : ClickEventBase
    {
        public OnClickDown(Managers.InputManager.PointerInput sender) : base(sender)
        {
            Sender = sender;
        }
    }
}
