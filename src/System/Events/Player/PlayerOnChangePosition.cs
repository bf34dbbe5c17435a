/*
 * Trigger events sent by PlayerPhysics when the player enters or leaves horizontal boundaries.
 */
using Assets.Scripts.Player.Components;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Bases.Collision;

namespace Assets.Scripts.System.Events.Player
{
    public class PlayerOnEnterHorizontalBoundaries : TriggerEventBase
    {
        /// <summary>
        /// Tells which boundary was entered. It is set after construction, so until then it holds
        /// the enum's default value.
        /// </summary>
        public HorizontalPosition HorizontalBoundaryPosition;

        public PlayerOnEnterHorizontalBoundaries(PlayerPhysics sender)
        {
            Sender = sender;
        }

        public new PlayerPhysics Sender { get; set; }
    }

    /// <summary>
    /// Unlike the enter event, this one carries no boundary position, only the PlayerPhysics
    /// sender.
    /// </summary>
    public class PlayerOnExitHorizontalBoundaries : TriggerEventBase
    {
        public PlayerOnExitHorizontalBoundaries(PlayerPhysics sender)
        {
            Sender = sender;
        }

        public new PlayerPhysics Sender { get; set; }
    }
}
