/*
 * Concrete anchor type with no members of its own; its behavior comes from PlayerAnchorBase.
 */
using Assets.Scripts.Player.Bases;

namespace Assets.Scripts.Player
{
    public sealed class PlayerAnchor : PlayerAnchorBase
    {
    }
}
