/*
 * Plays the attached particle system while the player is immortal, starting it on each
 * immortal-begin event and stopping it on each immortal-end event.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Managers;
using UnityEngine;

namespace Assets.Scripts.Player
{
    [RequireComponent( typeof( ParticleSystem ) )]
    public sealed class ImmortalParticles : MonoBehaviourBase
    {
        private ParticleSystem ps;

        #region Initialize

        protected override void MBBAwake()
        {
            base.MBBAwake();
            // Cached here so both handlers can use it; the RequireComponent attribute ensures the
            // component exists.
            ps = GetComponent<ParticleSystem>();
        }

        protected override void HandleEventListeners( AddOrRemove addOrRemove )
        {
            base.HandleEventListeners( addOrRemove );
            EventsManager.Listener<OnPlayerBecameImmortalBegin>( addOrRemove, OnPlayerBecameImmortalBegin );
            EventsManager.Listener<OnPlayerBecameImmortalEnd>( addOrRemove, OnPlayerBecameImmortalEnd );
        }

        #endregion

        #region Handlers

        private void OnPlayerBecameImmortalBegin( OnPlayerBecameImmortalBegin e ) { ps.Play(); }
        private void OnPlayerBecameImmortalEnd( OnPlayerBecameImmortalEnd e ) { ps.Stop(); }

        #endregion
    }
}
