/*
 * Flags itself as a manager on enable, so MasterManager's non-manager pass skips it.
 */
using Assets.Scripts.System.Bases;

namespace Assets.Scripts.System.Managers
{
    public class OptionsManager : ManagedBase
    {
        protected override void OnMBBEnable()
        {
            base.OnMBBEnable();

            IsManager = true;
        }
    }
}
