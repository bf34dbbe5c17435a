/*
 * Runs a one-time PlayerPrefs migration on enable: unless the marker key exists, it zeroes
 * TotalTime once under its own flag, then sets the marker.
 */
using UnityEngine;

namespace Assets.Scripts.System {
    public sealed class SingleTimeFixes: MonoBehaviour {
        private void OnEnable() {
            // this will run single times after app init
            if(PlayerPrefs.HasKey("0.0.1.18_fixes")) {
                return;
            }

            if(!PlayerPrefs.HasKey("totalTimeFix_0_0_0_11")) {
                PlayerPrefs.SetInt("TotalTime", 0);
                PlayerPrefs.SetInt("totalTimeFix_0_0_0_11", 1);
            }

            PlayerPrefs.SetInt("0.0.1.18_fixes", 1);
        }
    }
}
