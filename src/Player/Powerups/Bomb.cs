/*
 * Bomb power-up: a PowerUpBase requiring tk2dSprite that reports PowerUpTypes.Bomb as its type.
 */
namespace Assets.Scripts.Player.Powerups
{
    using Bases;
    using UnityEngine;

    [RequireComponent(typeof(tk2dSprite))]
    public sealed class Bomb : PowerUpBase
    {
        protected override PowerUpTypes PowerupType
        {
            get { return PowerUpTypes.Bomb; }
        }
    }
}
