/*
 * PowerUpBase subclass whose only addition is reporting PowerUpTypes.UltimateDye.
 */
namespace Assets.Scripts.Player.Powerups
{
    using Bases;

    public sealed class UltimateDye : PowerUpBase
    {
        protected override PowerUpTypes PowerupType
        {
            get { return PowerUpTypes.UltimateDye; }
        }
    }
}
