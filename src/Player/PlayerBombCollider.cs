/*
 * On each bomb-begin event, shows the sprite and grows the sphere collider until it reaches the
 * event's radius, scaling and spinning the sprite in step. It then restores the original radius
 * and scale, hides the renderer and raises the bomb-end event. One reusable queue is built on the
 * first bomb and restarted for every later one.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player
{
    [RequireComponent( typeof( SphereCollider ), typeof( tk2dSprite ) )]
    [UsedImplicitly]
    public sealed class PlayerBombCollider : MonoBehaviourBase
    {
        private SphereCollider sphereCollider;
        private float initialRadius;
        private float bombRadius;
        private tk2dSprite sprite;
        private Vector3 initialScale;
        private OnPlayerBombEnd onPlayerBombEnd;
        private TaskQueue bombExpander;
        private bool initialBomb = true;
        private int radiusExpansionMultiplier = 1;

        protected override void MBBAwake()
        {
            base.MBBAwake();
            sprite = GetComponent<tk2dSprite>();
            initialScale = sprite.scale;
            sphereCollider = GetComponent<SphereCollider>();
            // The starting radius serves both as the divisor for sprite scaling and as the value
            // restored after each bomb.
            initialRadius = sphereCollider.radius;
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();
            onPlayerBombEnd = new OnPlayerBombEnd( this );
        }

        protected override void HandleEventListeners( AddOrRemove addOrRemove )
        {
            base.HandleEventListeners( addOrRemove );
            EventsManager.Listener<OnPlayerBombBegin>( addOrRemove, OnPlayerBomb );
        }

        private void OnPlayerBomb( OnPlayerBombBegin e )
        {
            // An initial bomb grows three times as fast as later ones.
            radiusExpansionMultiplier = e.InitialBomb ? 3 : 1;
            bombRadius = e.BombRadius;
            renderer.enabled = true;
            // The queue is built on the first bomb and reused afterwards.
            if( bombExpander == null )
                SetupBombExpander();
            bombExpander.Restart();
        }

        private void OnPlayerBombEnd( OnPlayerBombEnd e )
        {
            if( initialBomb ) { }
        }

        private void SetupBombExpander()
        {
            bombExpander = new TaskQueue( QueueTypes.Reusable );
            bombExpander = bombExpander.WaitUntil( ( t =>
            {
                // Growth per step is multiplier times 30 times t; with a multiplier of 3 and t of
                // 0.1 the radius grows by 9.
                sphereCollider.radius += radiusExpansionMultiplier * 30 * t;
                // The sprite scales with the radius ratio, so a doubled radius doubles the
                // sprite's scale.
                sprite.scale = ( sphereCollider.radius / initialRadius ) * ( initialScale );
                sprite.transform.Rotate( new Vector3( 0, 0, 20 * t ) );
                // The step ends once the radius reaches or passes the target, so the final radius
                // can overshoot it.
                return sphereCollider.radius >= bombRadius;
            } ) ).Then( () =>
            {
                sprite.scale = initialScale;
                renderer.enabled = false;
                sphereCollider.radius = initialRadius;
                EventsManager.Raise( onPlayerBombEnd );
            } );
            TaskManager.AddQueue( bombExpander );
        }
    }
}
