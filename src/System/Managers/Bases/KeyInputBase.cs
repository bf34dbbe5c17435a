/*
 * Base for input components that poll keys every physics step and remember each key's last state
 * in a dictionary. A down event is raised on every step a key reads as down. An up event is raised
 * once, on the first step after a remembered down. Subclasses create the two event objects, fill
 * the initial states at start, and choose the keys to poll.
 */
using System.Collections.Generic;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Bases;
using Assets.Scripts.System.SSUtils;
using JetBrains.Annotations;

namespace Assets.Scripts.System.Managers.Bases
{
    [UsedImplicitly]
    public abstract class KeyInputBase< TOnKeyDown, TOnKeyUp > : ManagedBase
        where TOnKeyDown : InputEventBase
        where TOnKeyUp : InputEventBase
    {
        /// <summary>
        /// Keyed by the key code cast to int. A key with no entry never produces an up event.
        /// </summary>
        protected readonly Dictionary<int, KeyEvent> KeyStatusFlags = new Dictionary<int, KeyEvent>();

        protected TOnKeyDown OnKeyDown;
        protected TOnKeyUp OnKeyUp;

        protected abstract void KeyInputHandler();
        protected abstract void RegisterInitialKeyStatuses();

        protected override void MBBStart()
        {
            base.MBBStart();

            RegisterInitialKeyStatuses();
        }

        private void FixedUpdate()
        {
            KeyInputHandler();
        }

        protected virtual void HandleKey(KeyCode keyType)
        {
            HandleKeyInternal(keyType);
        }

        private void HandleKeyInternal(KeyCode keyType)
        {
            if (InputUtils.IsThisKeyDown(keyType))
            {
                SetKeyToState(keyType, KeyEvent.Down);

                // The same event object is reused for every raise, with Key overwritten just
                // before each one.
                OnKeyDown.Key = keyType;
                EventsManager.Raise(OnKeyDown);
            }
            else if (KeyIsHandled(keyType) && KeyIsDown(keyType))
            {
                SetKeyToState(keyType, KeyEvent.Up);

                OnKeyUp.Key = keyType;
                EventsManager.Raise(OnKeyUp);
            }
        }

        private bool KeyIsDown(KeyCode keyType)
        {
            return GetKeyState(keyType) == KeyEvent.Down;
        }

        private void SetKeyToState(KeyCode key, KeyEvent state)
        {
            KeyStatusFlags[(int)key] = state;
        }

        private KeyEvent GetKeyState(KeyCode key)
        {
            return KeyStatusFlags[(int)key];
        }

        private bool KeyIsHandled(KeyCode key)
        {
            return KeyStatusFlags.ContainsKey((int)key);
        }
    }
}
