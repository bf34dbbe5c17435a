/*
 * Base for events with no sender. Its Sender hides the base property; reading it through this type
 * logs an error and returns null.
 */
using Assets.Scripts.System.Bases;
using UnityEngine;

namespace Assets.Scripts.System.Events.Bases
{
	public abstract class AnonymousGameEventBase : GameEventBase
	{
		protected AnonymousGameEventBase()
		{
		}

		public MonoBehaviourBase Sender
		{
			get
			{
				Debug.LogError("This sender should never be called. This event is anonymous! "+"\n"+"Returning nul;");
				return null;
			}
		}
	}
}
