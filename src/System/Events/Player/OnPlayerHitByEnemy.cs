/*
 * Event for the player being hit. The PlayerPhysics sender is fixed at construction, and
 * CurrentPlayerColor is a public field that keeps its default until the code raising the event
 * sets it.
 */
using Assets.Scripts.Player.Components;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Events.Bases;
using UnityEngine;

namespace Assets.Scripts.System.Events.Player
{
    public sealed class OnPlayerHitByEnemy : GameEventBase
    {
        public readonly PlayerPhysics Sender;
        public Color CurrentPlayerColor;

        public OnPlayerHitByEnemy(PlayerPhysics sender)
        {
            Sender = sender;
        }
    }
}
