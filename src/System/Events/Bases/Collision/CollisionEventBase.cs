/*
 * Base for collision events, carrying a public Unity Collision field that the constructor leaves
 * unset.
 */
using Assets.Scripts.System.Events.Bases;
using UnityEngine;

namespace Assets.Scripts.System.Events.Bases.Collision
{
	public abstract class CollisionEventBase : GameEventBase
	{
		public UnityEngine.Collision Collision;

		public CollisionEventBase()
		{
		}
	}
}
