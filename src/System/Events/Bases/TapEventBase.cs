/*
 * Event base that stores any sender object in the inherited Sender property.
 */
using UnityEngine;

namespace Assets.Scripts.System.Events.Bases
{
	public abstract class TapEventBase : GameEventBase
	{
		public TapEventBase(object sender)
		{
			Sender = sender;
		}
	}
}
