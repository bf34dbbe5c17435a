using Assets.Scripts.Screens;
using Assets.Scripts.System.Events.Bases;
using Assets.Scripts.System.Managers;

namespace Assets.Scripts.System.Events
{
    /// <summary>
    /// A new screen has been set. Mostly used by the IEscapable listener, so they can know they must remove themselves
    /// from the list of quittable screens.
    /// </summary>
    public sealed class OnScreenChange : GameEventBase
    {
        public readonly ScreensManager Sender;

        /// <summary>
        /// Only the manager is set here; the screen properties are filled afterwards and stay null
        /// until assigned.
        /// </summary>
        public OnScreenChange(ScreensManager sender)
        {
            Sender = sender;
        }

        public GameScreenBase CurrentScreen { get; set; }
        /// <summary>
        /// Lets IEscapable listeners drop the screen they belonged to from the quittable list.
        /// </summary>
        public GameScreenBase PreviousScreen { get; set; }
    }
}
