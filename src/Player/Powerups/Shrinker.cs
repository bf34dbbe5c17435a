/*
 * PowerUpBase subclass whose only addition is reporting PowerUpTypes.Shrinker.
 */
namespace Assets.Scripts.Player.Powerups
{
    using Bases;

    public sealed class Shrinker : PowerUpBase
    {
        protected override PowerUpTypes PowerupType
        {
            get { return PowerUpTypes.Shrinker; }
        }
    }
}
