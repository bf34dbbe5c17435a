/*
 * Trigger event for a collected power-up. The PowerUpBase is the sender, and PowerupType and
 * PowerUpValue are public fields filled in after construction by the code raising the event.
 */
using Assets.Scripts.Player.Bases;
using Assets.Scripts.System.Events.Bases.Collision;
using UnityEngine;

namespace Assets.Scripts.System.Events.Player
{
    public sealed class OnPlayerCollectedPowerup : TriggerEventBase
    {
        public PowerUpTypes PowerupType;
        public float PowerUpValue;

        public OnPlayerCollectedPowerup(PowerUpBase sender)
        {
            Sender = sender;
        }

        public new PowerUpBase Sender { get; set; }
    }
}
