/*
 * Adds nothing; inherits show-and-hide by player colour from PlayerColorDependingGameObject.
 */
namespace Assets.Scripts.Player.Powerups
{
    public sealed class HealingDyeGameObject : PlayerColorDependingGameObject
    {
    }
}
