/*
 * Events with no sender that mark when the player enters and leaves a low-health state.
 */
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.Player
{
    public sealed class OnPlayerLowHpBegin : AnonymousGameEventBase
    {
    }
    public sealed class OnPlayerLowHpEnd : AnonymousGameEventBase
    {
    }
}
