/*
 * A MonoBehaviourBase that holds one inspector-assigned particle system reference and has no
 * methods of its own.
 */
using Assets.Scripts.System.Bases;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player
{
    public sealed class BoostParticlesBurst : MonoBehaviourBase
    {
        [UsedImplicitly]
        [SerializeField]
        private UnityEngine.ParticleSystem burst;
    }
}
