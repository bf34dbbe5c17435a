/*
 * Senderless event marking the end of rainbow time.
 */
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.GameState
{
	public sealed class OnRainbowTimeEnd : AnonymousGameEventBase
	{
	}
}
