/*
 * Shows remaining mana as the gap between two mask transforms placed symmetrically about local X
 * zero. The gap measured at Awake is taken as the full length. Resize events update the measured
 * player width, and each mana change sets the gap to the mana fraction times the ratio of current
 * width to initial width.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player
{
    [UsedImplicitly]
    public sealed class ManaBar : MonoBehaviourBase
    {
        [SerializeField, UsedImplicitly] private Transform leftMask, rightMask;

        private float currentPlayerSize;
        /// <summary>
        /// The initializer is overwritten in MBBAwake by the measured mask distance.
        /// </summary>
        private float initialPlayerSize = 0.5f * 228;

        #region Initialize

        protected override void MBBAwake()
        {
            base.MBBAwake();
            initialPlayerSize = Mathf.Abs( leftMask.XPos() - rightMask.XPos() );
            currentPlayerSize = initialPlayerSize;
        }
        
        protected override StandardEventsTypesToListen StandardEventsToListen { get { return StandardEventsTypesToListen.GameStart; } }

        protected override void HandleEventListeners( AddOrRemove addOrRemove )
        {
            base.HandleEventListeners( addOrRemove );
            EventsManager.Listener<OnPlayerManaChange>( addOrRemove, OnPlayerManaChange );
            EventsManager.Listener<PlayerOnResize>( addOrRemove, PlayerOnResize );
        }

        #endregion

        #region Handlers

        private void PlayerOnResize( PlayerOnResize e )
        {
            float lowerLeftXPos = e.Sender.Player.LowerLeftAnchor.transform.position.x;
            float lowerRightXPos = e.Sender.Player.LowerRightAnchor.transform.position.x;
            // The player's current width is the world X distance between its two lower anchors.
            currentPlayerSize = Mathf.Abs( lowerLeftXPos - lowerRightXPos );
        }

        private void OnPlayerManaChange( OnPlayerManaChange e )
        {
            SetManaBarLengthForThisRemainingManaPercentage( e.ManaPercentageRemaining );
        }

        protected override void OnGameStart()
        {
            base.OnGameStart();
            SetApertureToThisFractionOfInitialDistance( 1 );
        }

        private void SetManaBarLengthForThisRemainingManaPercentage( float remainingMana )
        {
            // Full mana shows the full bar whatever the player's size; the approximate compare
            // tolerates float noise at 100.
            if( Mathf.Approximately( remainingMana, 100 ) )
            {
                SetApertureToThisFractionOfInitialDistance( 1 );
                return;
            }
            
            float pct = 0.01f * remainingMana;
            float ratio = currentPlayerSize / initialPlayerSize;
            // For 50 percent mana on a player half as wide as at start, the fraction is 0.5 times
            // 0.5, which is 0.25 of the initial gap.
            float fraction = ratio * pct;
            
            SetApertureToThisFractionOfInitialDistance( fraction );
        }

        private void SetApertureToThisFractionOfInitialDistance( float fraction )
        {
            // Each mask sits at half the scaled length on either side of zero, so the gap equals
            // fraction times the initial length.
            leftMask.LocalXPos( -0.5f * fraction * ( initialPlayerSize) );
            rightMask.LocalXPos( +0.5f * fraction * (initialPlayerSize) );
        }

        private float CurrentManaBarFraction()
        {
            return Mathf.Abs( leftMask.LocalXPos() - rightMask.LocalXPos() ) / ( initialPlayerSize );
        }
        
        private float CurrentManaBarLength()
        {
            return Mathf.Abs( leftMask.LocalXPos() - rightMask.LocalXPos() );
        }

        #endregion
    }
}
