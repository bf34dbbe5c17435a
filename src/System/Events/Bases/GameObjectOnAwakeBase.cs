/*
 * Event base carrying a GameObject set in the constructor and not settable from outside this
 * class.
 */
using UnityEngine;

namespace Assets.Scripts.System.Events.Bases
{
	public abstract class GameObjectOnAwakeBase : GameEventBase
	{
		protected GameObjectOnAwakeBase(GameObject sender)
		{
			GameObject = sender;
		}

		public GameObject GameObject { get; private set; }
	}
}
