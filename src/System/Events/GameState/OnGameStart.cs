/*
 * Game start event with no payload and no sender.
 */
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.GameState
{
	public sealed class OnGameStart : AnonymousGameEventBase
	{
	}
}
