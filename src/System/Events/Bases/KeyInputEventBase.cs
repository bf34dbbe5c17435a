/*
 * Base for key events; its constructor stores the KeyInput sender in a typed Sender that hides the
 * base one.
 */
using Assets.Scripts.System.Managers;
using KeyCode = Assets.Scripts.System.Constants.Enums.KeyCode;

namespace Assets.Scripts.System.Events.Bases
{
	public abstract class KeyInputEventBase : InputEventBase
	{
		public KeyInputEventBase(Managers.InputManager.KeyInput sender)
		{
			Sender = sender;
		}

		public Managers.InputManager.KeyInput Sender { get; set; }
	}
}
