/*
 * Keeps the GameObject carrying this component alive across scene loads, from its Awake onward.
 */
using UnityEngine;

namespace Assets.Scripts.System {

    public class DontDestroyOnLoad : MonoBehaviour {

        private void Awake () {
            Object.DontDestroyOnLoad(target: this.gameObject);
        }
    }
}
