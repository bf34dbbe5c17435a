/*
 * Gives MonoBehaviourBase a sealed subclass that adds no members of its own.
 */
using Assets.Scripts.System.Bases;

namespace Assets.Scripts.System {
    public sealed class BasicMonoBehaviour :MonoBehaviourBase{}
}
