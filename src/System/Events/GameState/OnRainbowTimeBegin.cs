/*
 * Senderless event marking the start of rainbow time.
 */
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.GameState
{
	public sealed class OnRainbowTimeBegin : AnonymousGameEventBase
	{
	}
}
