/*
 * Game over event with no data; reading Sender through the anonymous base logs an error.
 */
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.GameState
{
	public sealed class OnGameOver : AnonymousGameEventBase
	{
	}
}
