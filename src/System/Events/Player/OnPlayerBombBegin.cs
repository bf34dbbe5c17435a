/*
 * Event for a bomb starting, carrying the PlayerBombs sender. BombRadius and InitialBomb are
 * public fields that stay at 0 and false unless the code raising the event sets them.
 */
using Assets.Scripts.Player.Components;
using Assets.Scripts.System.Events.Bases;
using UnityEngine;

namespace Assets.Scripts.System.Events.Player
{
    public sealed class OnPlayerBombBegin : GameEventBase
    {
        public PlayerBombs Sender;
        public float BombRadius;
        public bool InitialBomb;

        public OnPlayerBombBegin(PlayerBombs sender)
        {
            Sender = sender;
        }
    }
}
