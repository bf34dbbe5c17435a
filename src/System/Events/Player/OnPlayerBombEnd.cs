/*
 * Event for a bomb ending, sent by a PlayerBombCollider that is held in a public field anyone can
 * reassign.
 */
using Assets.Scripts.Player;
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.Player
{
    public sealed class OnPlayerBombEnd : GameEventBase
    {
        public PlayerBombCollider Sender;

        public OnPlayerBombEnd(PlayerBombCollider sender)
        {
            Sender = sender;
        }
    }
}
