/*
 * Key-release event built on KeyInputEventBase. The KeyInput goes to the base constructor and also
 * to Sender.
 */
using Assets.Scripts.System.Events.Bases;
using Assets.Scripts.System.Loops;
using Assets.Scripts.System.Managers;

namespace Assets.Scripts.System.Events.Input
{
    public sealed class OnKeyUp : KeyInputEventBase
    {
        public OnKeyUp(Managers.InputManager.KeyInput sender) : base(sender)
        {
            Sender = sender;
        }
    }
}
