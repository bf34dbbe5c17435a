/*
 * Base for pointer click events: stores the pointer sender and a click key that defaults to
 * LeftMouse. Its Sender hides the base object property, so the constructor sets only this typed
 * one.
 */
using UnityEngine;
using KeyCode = Assets.Scripts.System.Constants.Enums.KeyCode;

namespace Assets.Scripts.System.Events.Bases
{
	using Managers;

	public abstract class ClickEventBase : InputEventBase
	{
		protected GameObject ObjectUnderCursorOnLastMouseUp;
		protected GameObject ObjectUnderCursorOnLastMouseDown;

		protected ClickEventBase(Managers.InputManager.PointerInput sender)
		{
			Sender = sender;
			ClickType = KeyCode.LeftMouse;
		}

		public KeyCode ClickType { get; set; }
		
		public Managers.InputManager.PointerInput Sender { get; set; }
	}
}
