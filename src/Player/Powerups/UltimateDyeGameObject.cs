/*
 * Adds nothing; inherits show-and-hide by player colour from PlayerColorDependingGameObject.
 */
namespace Assets.Scripts.Player.Powerups
{
    using JetBrains.Annotations;

    [UsedImplicitly]
    public sealed class UltimateDyeGameObject : PlayerColorDependingGameObject
    {
    }
}
