/*
 * Internal events that mark the start and end of a boost by PlayerBoost. Only the begin event
 * carries BoostDirection, and the code raising it sets that value after construction.
 */
using Assets.Scripts.Player.Components.PlayerMovement;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Bases;
using UnityEngine;

namespace Assets.Scripts.System.Events.Player
{
    internal class PlayerOnBoostBegin : GameEventBase
    {
        public HorizontalMovementDirection BoostDirection;

        public PlayerOnBoostBegin(PlayerBoost sender)
        {
            Sender = sender;
        }

        public new PlayerBoost Sender { get; set; }
    }

    /// <summary>
    /// Has no direction field, so listeners get only the PlayerBoost that ended the boost.
    /// </summary>
    internal class PlayerOnBoostEnd : GameEventBase
    {
        public PlayerOnBoostEnd(PlayerBoost sender)
        {
            Sender = sender;
        }

        public new PlayerBoost Sender { get; set; }
    }
}
