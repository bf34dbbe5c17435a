/*
 * Sets up the player object and activates its dependent components. Awake moves it under the play
 * area screen, finds the lower-left and lower-right anchors through its grandparent, and sets the
 * starting size and state. It also exposes position and local-scale monitors that other components
 * poll. Start enables every PlayerComponentBase in its children, which are expected to start
 * disabled, so they run only after Player is initialized. The player reactivates itself when a
 * player change selects its color.
 */
using System.Linq;
using Assets.Scripts.Player.Components.Bases;
using Assets.Scripts.Player.Components.PlayerMovement;
using Assets.Scripts.Screens.Menus;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.SSUtils.Monitors;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player
{
    [UsedImplicitly]
    [RequireComponent( typeof( Components.PlayerPhysics ), typeof( Components.PlayerResizing ), typeof( PlayerHealth ) )]
    [RequireComponent( typeof( PlayerMana ), typeof( MeshFilter ) )]
    [RequireComponent( typeof( MeshRenderer ), typeof( Rigidbody ), typeof( PlayerMovement ) )]
    [RequireComponent( typeof( Components.PlayerBombs ), typeof( Components.PlayerMood ), typeof( tk2dSprite ) )]
    public sealed class Player : MonoBehaviourBase
    {
        private PositionMonitor playerPositionMonitor;
        private LocalScaleMonitor playerLocalScaleMonitor;

        public PlayerSizes CurrentPlayerSize { get; set; }
        public PlayerStates CurrentPlayerState { get; set; }
        public PlayerColorMarker PlayerColorMarker { get; private set; }
        /// <summary>
        /// Created on first access, so whichever component reads it first builds it, possibly
        /// before this component's Awake.
        /// </summary>
        public PositionMonitor PlayerPositionMonitor { get { return playerPositionMonitor ?? ( playerPositionMonitor = new PositionMonitor( transform ) ); } }
        public LocalScaleMonitor PlayerLocalScaleMonitor { get { return playerLocalScaleMonitor ?? ( playerLocalScaleMonitor = new LocalScaleMonitor( transform ) ); } }
        public Anchors.PlayerLowerLeftAnchor LowerLeftAnchor { get; private set; }
        public Anchors.PlayerLowerRightAnchor LowerRightAnchor { get; private set; }
        public static Color CurrentColor;

        #region Initialize

        protected override void MBBAwake()
        {
            base.MBBAwake();
            transform.MakeParentAChildOfScreen( ScreenType.PlayArea );
            // These lookups go through transform.parent.parent, so they run after the reparenting
            // call above.
            LowerLeftAnchor = transform.parent.parent.GetComponentInChildren<Anchors.PlayerLowerLeftAnchor>();
            LowerRightAnchor = transform.parent.parent.GetComponentInChildren<Anchors.PlayerLowerRightAnchor>();
            CurrentPlayerSize = PlayerSizes.Full;
            CurrentPlayerState = PlayerStates.Normal;
            PlayerColorMarker = GetComponent<PlayerColorMarker>();
            // Added in Awake and removed only in OnMBBDestroy, because this handler's job is to
            // activate this object.
            EventsManager.Listener<OnPlayerChange>( AddOrRemove.Add, OnPlayerChange );
        }

        protected override void MBBStart()
        {
            base.MBBStart();
            EnableDependentComponents();
        }

        protected override void OnMBBDestroy()
        {
            base.OnMBBDestroy();
            EventsManager.Listener<OnPlayerChange>( AddOrRemove.Remove, OnPlayerChange );
        }

        private void EnableDependentComponents()
        {
            // Passing true includes inactive children, and IsNull filters out null entries before
            // the components are flattened into one sequence.
            var playerComponents = transform.GetComponentsInChildren<Transform>( true )
                                            .Select( playerComponent => playerComponent.GetComponents<PlayerComponentBase>() )
                                            .SelectMany( componentsInThisChild => componentsInThisChild.Where( p => !p.IsNull() ) );

            // An already enabled component is reported as an error and left as it is; each
            // disabled one is switched on.
            foreach( PlayerComponentBase p in playerComponents )
                if( p.enabled )
                    Debug.LogError( "the player component " + p + " should not be active!", p.gameObject );
                else
                    p.enabled = true;
        }

        #endregion

        #region Handlers

        private void OnPlayerChange( OnPlayerChange e )
        {
            if( PlayerColorMarker.Playercolor == CharacterSelectionMenu.CurrentPlayerColor )
                gameObject.SetActive( true );
        }

        #endregion
    }
}
