using UnityEngine;

namespace Assets.Scripts.System.Events.Bases
{
	public abstract class TapEventBase : GameEventBase
	{
		/// <summary>
		/// The sender argument is not stored, so Sender stays null.
		/// </summary>
		public TapEventBase(object sender)
		{
		}
	}
}
