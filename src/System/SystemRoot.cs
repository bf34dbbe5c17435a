namespace Assets.Scripts.System {
    using ThirdParty;
    using UnityEngine;
    using global::System.Collections.Generic;

    /// <summary>
    /// This object is a true singleton and should remain in the SystemObjects scene setup.
    /// </summary>
    public sealed class SystemRoot : Singleton<SystemRoot> {
        protected override void MBBAwake() {
            base.MBBAwake();
            // Keeps this object alive across scene loads.
            DontDestroyOnLoad(this);
        }
    }
}
