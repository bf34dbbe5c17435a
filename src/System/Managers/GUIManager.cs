/*
 * Flags itself as a manager on enable, so MasterManager's non-manager pass skips it.
 */
using Assets.Scripts.System.Bases;

namespace Assets.Scripts.System.Managers
{
    public class GUIManager : ManagedBase
    {
        protected override void OnMBBEnable()
        {
            base.OnMBBEnable();

            IsManager = true;
        }
    }
}
