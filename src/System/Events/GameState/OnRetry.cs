/*
 * Retry event with no fields; unlike the anonymous events, its Sender is the settable base
 * property.
 */
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.GameState
{
	public sealed class OnRetry : GameEventBase
	{
	}
}
