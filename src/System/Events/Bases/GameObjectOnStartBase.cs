using UnityEngine;

namespace Assets.Scripts.System.Events.Bases
{
	/// <summary>
	/// Use to broadcast that a GameObject is effectively active and its start method has run.
	/// </summary>
	public abstract class GameObjectOnStartBase : GameEventBase
	{
		/// <summary>
		/// Set only by the constructor; the setter is private.
		/// </summary>
		protected GameObjectOnStartBase(GameObject gameObject)
		{
			GameObject = gameObject;
		}

		public GameObject GameObject { get; private set; }
	}
}
