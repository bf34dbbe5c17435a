/*
 * Empty abstract subclass of MonoBehaviourBase that adds no members of its own.
 */
namespace Assets.Scripts.System.Bases
{
    public abstract class ChildObjectWrapper : MonoBehaviourBase
    {
    }
}
