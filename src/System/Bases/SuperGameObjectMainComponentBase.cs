/*
 * Abstract behaviour base that requires subclasses to supply EnableDependentComponents.
 */
namespace Assets.Scripts.System.Bases
{
    public abstract class SuperGameObjectMainComponentBase : MonoBehaviourBase
    {
        protected abstract void EnableDependentComponents();
    }
}
