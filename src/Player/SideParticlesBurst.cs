/*
 * Plays a particle burst on one side when the player enters or leaves a horizontal boundary on
 * that side. Start turns the inspector side into the text Left or Right. Each boundary event
 * records the collider's name and plays the enter or exit system only if that name contains this
 * side's text. The handlers do not check which side raised the event, so the name test is what
 * keeps the opposite burst quiet.
 */
namespace Assets.Scripts.Player
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using Assets.Scripts.System.Bases;
    using Assets.Scripts.System.Events.Player;
    using Assets.Scripts.System.Managers;
    using JetBrains.Annotations;
    using UnityEngine;

    public sealed class SideParticlesBurst : MonoBehaviourBase
    {
        [SerializeField, UsedImplicitly] private ParticleSystem psEnter;

        [SerializeField, UsedImplicitly] private ParticleSystem psExit;

        [UsedImplicitly, SerializeField] private Assets.Scripts.System.Constants.Enums.HorizontalPosition side;

        /// <summary>
        /// Overwritten by each boundary event and read only by ShouldPlayThisParticleBurst.
        /// </summary>
        private string touchedHorizontalBoundaryName;

        private string sideThisBurstIs;

        protected override void MBBStart()
        {
            base.MBBStart();

            // side must be Left or Right; any other value leaves sideThisBurstIs null, and
            // string.Contains throws on a null argument.
            switch (this.side)
            {
                case Assets.Scripts.System.Constants.Enums.HorizontalPosition.Left:
                    this.sideThisBurstIs = "Left";
                    break;
                case Assets.Scripts.System.Constants.Enums.HorizontalPosition.Right:
                    this.sideThisBurstIs = "Right";
                    break;
            }
        }

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get { return StandardEventsTypesToListen.None; }
        }

        protected override void HandleEventListeners(
                Assets.Scripts.System.Constants.Enums.AddOrRemove addOrRemove)
        {
            base.HandleEventListeners(addOrRemove);

            EventsManager.Listener<PlayerOnEnterHorizontalBoundaries>(
                    addOrRemove, PlayerOnEnterHorizontalBoundariesHandler);
            EventsManager.Listener<PlayerOnExitHorizontalBoundaries>(
                    addOrRemove, PlayerOnExitHorizontalBoundariesHandler);
        }

        private void PlayerOnEnterHorizontalBoundariesHandler(
                PlayerOnEnterHorizontalBoundaries e)
        {
            this.touchedHorizontalBoundaryName = e.Sender.ColliderThatPlayerCollidedWith.name;

            if (ShouldPlayThisParticleBurst())
            {
                PlayParticleBurst(this.psEnter);
            }
        }

        private void PlayerOnExitHorizontalBoundariesHandler(
                PlayerOnExitHorizontalBoundaries e)
        {
            this.touchedHorizontalBoundaryName = e.Sender.ColliderThatPlayerCollidedWith.name;

            if (ShouldPlayThisParticleBurst())
            {
                PlayParticleBurst(this.psExit);
            }
        }

        private bool ShouldPlayThisParticleBurst()
        {
            // Ordinal, case-sensitive substring test: a collider named BoundaryLeft plays only the
            // Left burst.
            return this.touchedHorizontalBoundaryName.Contains(this.sideThisBurstIs);
        }

        private void PlayParticleBurst(ParticleSystem ps)
        {
            ps.Play();
        }
    }
}
