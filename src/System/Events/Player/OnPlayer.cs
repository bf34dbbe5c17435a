/*
 * Event types about the player. Immortality and low-health style begin/end events carry no sender,
 * movement and resize events carry the transform that changed, and OnPlayerChange carries the
 * color picked in character selection.
 */
using Assets.Scripts.Player.Bases;
using Assets.Scripts.System.Events.Bases;
using Assets.Scripts.System.Events.Bases.Collision;

namespace Assets.Scripts.System.Events.Player
{
    public sealed class OnPlayerBecameImmortalBegin : AnonymousGameEventBase
    { }

    public sealed class OnPlayerBecameImmortalEnd : AnonymousGameEventBase
    { }

    public sealed class PlayerOnMove : TransformChangesEventBase
    {
        /// <summary>
        /// The base receives the sender's GameObject transform, so a null sender throws before
        /// Sender is assigned. PlayerTransform later returns that same transform.
        /// </summary>
        public PlayerOnMove(Assets.Scripts.Player.Components.PlayerMovement.PlayerMovement sender) : base(sender.gameObject.transform)
        {
            Sender = sender;
        }

        public UnityEngine.Transform PlayerTransform { get { return ChangedTransform; } }
        public Assets.Scripts.Player.Components.PlayerMovement.PlayerMovement Sender { get; private set; }
    }

    public sealed class PlayerOnResize : TransformChangesEventBase
    {
        /// <summary>
        /// The transform is taken straight from the PlayerResizing component, and PlayerTransform
        /// returns it through ChangedTransform.
        /// </summary>
        public PlayerOnResize(Assets.Scripts.Player.Components.PlayerResizing sender) : base(sender.transform)
        {
            Sender = sender;
        }

        public UnityEngine.Transform PlayerTransform { get { return ChangedTransform; } }
        public Assets.Scripts.Player.Components.PlayerResizing Sender { get; private set; }
    }

    public class OnPlayerChange : GameEventBase
    {
        public readonly Screens.Menus.CharacterSelectionMenu Sender;
        /// <summary>
        /// The constructor only stores the sender, so Color holds the enum's default until the code
        /// raising the event assigns it.
        /// </summary>
        public Constants.Enums.PlayerColor Color;
        public OnPlayerChange(Screens.Menus.CharacterSelectionMenu sender)
        {
            Sender = sender;
        }
    }
}
