/*
 * Base for input events, adding a settable Key of the project's KeyCode enum, not Unity's.
 */
using KeyCode = Assets.Scripts.System.Constants.Enums.KeyCode;

namespace Assets.Scripts.System.Events.Bases
{
	using UnityEngine;

	public abstract class InputEventBase : GameEventBase
	{
		protected InputEventBase()
		{
		}

		public KeyCode Key { get; set; }
	}
}
