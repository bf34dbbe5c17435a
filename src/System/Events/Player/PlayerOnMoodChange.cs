/*
 * Event signalling a mood change. It carries only the PlayerMood that raised it, as a read-only
 * sender.
 */
using Assets.Scripts.Player.Components;
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.Player
{
    public class PlayerOnMoodChange : GameEventBase
    {
        public readonly PlayerMood Sender;

        public PlayerOnMoodChange(PlayerMood sender)
        {
            Sender = sender;
        }
    }
}
