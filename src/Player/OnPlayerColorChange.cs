/*
 * Event raised with a PlayerHealth as sender; the constructor leaves CurrentColor at its default,
 * and the code raising the event sets it.
 */
using Assets.Scripts.System.Events.Bases;
using UnityEngine;

namespace Assets.Scripts.Player
{
    public sealed class OnPlayerColorChange : GameEventBase
    {
        public OnPlayerColorChange(PlayerHealth sender)
        {
            Sender = sender;
        }

        public new PlayerHealth Sender { get; set; }
        public Color CurrentColor { get; set; }
    }
}
