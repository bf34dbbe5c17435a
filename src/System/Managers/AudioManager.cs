/*
 * A manager with no behaviour of its own. Each time OnMBBEnable runs, it calls the base handling
 * first and then sets IsManager.
 */
using Assets.Scripts.System.Bases;
using UnityEngine;

namespace Assets.Scripts.System.Managers
{
    public class AudioManager : ManagedBase
    {
        #region MonoBehaviour

        public AudioManager()
        { }

        protected override void OnMBBEnable()
        {
            base.OnMBBEnable();
            IsManager = true;
        }
        #endregion
    }
}
