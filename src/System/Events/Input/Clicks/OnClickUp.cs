/*
 * Pointer-release event. The PointerInput goes both to ClickEventBase's constructor and to Sender.
 */
using Assets.Scripts.System.Events.Bases;
using Assets.Scripts.System.Managers;

namespace Assets.Scripts.System.Events.Input.Clicks
{
    public class OnClickUp : ClickEventBase
    {
        public OnClickUp(Managers.InputManager.PointerInput sender) : base(sender)
        {
            Sender = sender;
        }
    }
}
