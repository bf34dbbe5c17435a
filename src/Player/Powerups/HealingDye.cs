/*
 * PowerUpBase subclass whose only addition is reporting PowerUpTypes.HealingDye.
 */
namespace Assets.Scripts.Player.Powerups
{
    using Bases;

    public sealed class HealingDye : PowerUpBase
    {
        protected override PowerUpTypes PowerupType
        {
            get { return PowerUpTypes.HealingDye; }
        }
    }
}
