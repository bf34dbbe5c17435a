/*
 * Click event carrying the InputManager's PointerInput as sender. The setter is private, so the
 * sender can only be given through the constructor.
 */
using Assets.Scripts.System.Events.Bases;
using Assets.Scripts.System.Loops;
using Assets.Scripts.System.Managers;

namespace Assets.Scripts.System.Events.Input.Clicks
{
    public sealed class OnClick : GameEventBase
    {
        public OnClick(Managers.InputManager.PointerInput sender)
        {
            Sender = sender;
        }

        public Managers.InputManager.PointerInput Sender { get; private set; }
    }
}
