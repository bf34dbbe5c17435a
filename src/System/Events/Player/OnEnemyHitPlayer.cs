/*
 * Event carrying the enemy in a readonly field that hides the base Sender, plus a Harmless flag
 * defaulting to false.
 */
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.Player
{
	public sealed class OnEnemyHitPlayer : GameEventBase
	{
		public readonly Enemy.Enemy Sender;

		public bool Harmless;

		public OnEnemyHitPlayer(Enemy.Enemy sender)
		{
			Sender = sender;
		}
	}
}
