/*
 * Event asking for a screen reset. Sender is fixed at construction, while ScreenToReset is a
 * settable property filled in by the code raising the event, and it need not be the same screen as
 * Sender.
 */
using Assets.Scripts.Screens;
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events
{
    public sealed class OnScreenReset : GameEventBase
    {
        public readonly GameScreenBase Sender;
        public OnScreenReset(GameScreenBase sender)
        {
            Sender = sender;
        }

        public GameScreenBase ScreenToReset { get; set; }
    }
}
