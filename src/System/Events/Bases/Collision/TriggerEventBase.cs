/*
 * Base for trigger events; holds the other collider in a public field.
 */
using UnityEngine;

namespace Assets.Scripts.System.Events.Bases.Collision
{
	public abstract class TriggerEventBase : GameEventBase
	{
		public Collider OtherCollider;
	}
}
