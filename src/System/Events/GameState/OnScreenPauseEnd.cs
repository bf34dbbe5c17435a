/*
 * Event marking the end of a pause. The resumed GameScreenBase is a read-only sender fixed at
 * construction.
 */
using Assets.Scripts.Screens;
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.GameState
{
    public sealed class OnScreenPauseEnd: GameEventBase
    {
        public readonly GameScreenBase Sender;

        public OnScreenPauseEnd(GameScreenBase sender)
        {
            Sender = sender;
        }
    }
}
