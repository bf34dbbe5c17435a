/*
 * Root event type; EventType returns the runtime subclass, for example OnGameOver.
 */
using System;

namespace Assets.Scripts.System.Events.Bases
{
	public abstract class GameEventBase
	{
		protected GameEventBase()
		{
		}

		public Type EventType
		{
			get { return GetType(); }
		}

		public virtual object Sender { get; set; }
	}
}
