/*
 * Event carrying a PlayerMana sender and ManaPercentageRemaining. That field is public, starts at
 * zero and is filled in by the code raising the event.
 */
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.Player
{
    public sealed class OnPlayerManaChange : GameEventBase
    {
        public float ManaPercentageRemaining;
        public OnPlayerManaChange(PlayerMana sender)
        {
            Sender = sender;
        }

        public new PlayerMana Sender { get; set; }
    }
}
