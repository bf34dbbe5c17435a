/*
 * Freezes and unfreezes every particle system under this object when its parent screen's pause
 * begins or ends.
 */
namespace Assets.Scripts.System {
    using Bases;
    using UnityEngine;

    public class ParticleSystemsRoot : MonoBehaviourBase {
        protected override StandardEventsTypesToListen StandardEventsToListen {
            get { return StandardEventsTypesToListen.PauseBegin | StandardEventsTypesToListen.PauseEnd; }
        }

        protected override void OnParentScreenPauseBegin() {
            base.OnParentScreenPauseBegin();
            PauseParticleSystemsInAllChildren(true);
        }

        protected override void OnParentScreenPauseEnd() {
            base.OnParentScreenPauseEnd();
            PauseParticleSystemsInAllChildren(false);
        }

        public void PauseParticleSystemsInAllChildren(bool flag) {
            // Passing true includes inactive children, so systems that are disabled during the
            // pause are still changed. Resuming sets the speed to 1, not to any earlier value.
            var allParticleSystems = transform.GetComponentsInChildren<ParticleSystem>(true);
            var totalParticleSystems = allParticleSystems.Length;

            for (int i = 0, j = totalParticleSystems; i < j; i++)
                allParticleSystems[i].playbackSpeed = flag ? 0 : 1;
        }
    }
}
