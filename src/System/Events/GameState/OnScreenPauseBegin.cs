/*
 * Event marking the start of a pause. The paused GameScreenBase is a read-only sender fixed at
 * construction.
 */
using Assets.Scripts.Screens;
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.GameState
{
    public sealed class OnScreenPauseBegin : GameEventBase
    {
        public readonly GameScreenBase Sender;

        public OnScreenPauseBegin(GameScreenBase sender)
        {
            Sender = sender;
        }
    }
}
