using Assets.Scripts.Screens;
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.GameState
{
    /// <summary>
    /// Screen is disabled. When an exit transition is used for this screen,
    /// it ocurrs after the transition is over.
    /// </summary>
    public sealed class OnScreenDisable : GameEventBase
    {
        /// <summary>
        /// Keeps the screen that was disabled, so handlers can tell which one finished its exit.
        /// </summary>
        public OnScreenDisable(GameScreenBase sender)
        {
            Sender = sender;
        }

        /// <summary>
        /// Private setter: only the constructor sets the sender.
        /// </summary>
        public GameScreenBase Sender { get; private set; }
    }
}
