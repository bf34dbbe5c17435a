/*
 * Dispatches key down and up events to one handler per key and state, held in per-key tables built
 * in MBBAwake. A handler is registered to fire once per press or on every down event. Down events
 * pass only when this object belongs to the current screen, no screen transition is running and a
 * down handler exists; up events always pass and clear the key's wait flag. On screen activation,
 * keys already held get their wait flag set so that press does not fire.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Events.Input;
using Assets.Scripts.System.ExtensionContainers;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.SSUtils;
using JetBrains.Annotations;
using UnityEngine;
using KeyCode = Assets.Scripts.System.Constants.Enums.KeyCode;
using Enums = Assets.Scripts.System.Constants.Enums;

namespace Assets.Scripts.System.EventHandlers
{
	[UsedImplicitly]
	public sealed class KeyInputEventsHandler : MonoBehaviourBase
	{
		/// <summary>
		/// Ten entries, copied from the input name map.
		/// </summary>
		private static readonly List<int> KeyCodes = new List<int>(InputConstants.KeyCodeToKeyName.Keys);
		private static int totalKeyCodes = KeyCodes.Count;

		private Dictionary<int, bool> reactionToKeyDownIsPaused;
		private Dictionary<int, bool> keyIsWaitingForKeyUp;
		private Dictionary<int, Dictionary<int, bool>> keyToStateToTriggerRepeating;
		private Dictionary<int, Dictionary<int, Action>> keyToKeyStateToAction;

		private bool waitingForScreenTransitionToEnd;

		protected override void MBBAwake()
		{
			base.MBBAwake();
			FillDictionaries();
		}

		private void FillDictionaries()
		{
			reactionToKeyDownIsPaused = new Dictionary<int, bool>();
			keyIsWaitingForKeyUp = new Dictionary<int, bool>();
			keyToStateToTriggerRepeating = new Dictionary<int, Dictionary<int, bool>>();
			keyToKeyStateToAction = new Dictionary<int, Dictionary<int, Action>>();

			// The cast assumes key code values run from 0 to count minus 1; a key outside that
			// range gets no entries, and lookups for it throw KeyNotFoundException.
			for (int i = 0; i < totalKeyCodes; i++)
			{
				var keyCode = (KeyCode) i;
				reactionToKeyDownIsPaused.Add((int) keyCode, false);
				keyIsWaitingForKeyUp.Add((int) keyCode, false);

				// Empty handlers stand for unregistered states; ShouldFireHandler treats an
				// EmptyAction down handler as nothing to fire.
				Dictionary<int, Action> keyHandlers = new Dictionary<int, Action>
				{
					{(int) Enums.KeyEvent.Down, Misc.EmptyAction},
					{(int) Enums.KeyEvent.Up, Misc.EmptyAction}
				};

				Dictionary<int, bool> keyTriggerRepeating = new Dictionary<int, bool>
				{
					{(int) Enums.KeyEvent.Down, false},
					{(int) Enums.KeyEvent.Up, false}
				};
				keyToStateToTriggerRepeating.Add((int) keyCode, keyTriggerRepeating);
				keyToKeyStateToAction.Add((int) keyCode, keyHandlers);
			}
		}

		public void Register(KeyCode key, Enums.KeyEvent state, Action handler)
		{
			Register(key, state, Enums.KeyHoldTrigger.Once, handler);
		}

		/// <summary>
		/// Registering the same key and state again overwrites both the handler and its repeat
		/// setting, so the last registration wins.
		/// </summary>
		public void Register(KeyCode key, Enums.KeyEvent state, Enums.KeyHoldTrigger hold, Action handler)
		{
			// The null check throws only when the debug level allows errors.
			if (handler == null && DebugSwitches.LevelAllows(DebugLevel.Error))
			{
				Debug.LogError("Tried to register key " + key + " in state " + state + " with null handler. This will break stuff! Throwing...", gameObject);
				throw new Exception("null handler");
			}

			var triggerRepeating = hold == Enums.KeyHoldTrigger.Repeating;
			SetKeyAtStateToTriggerRepeating(key, state, triggerRepeating);

			if (DebugSwitches.LevelAllows(DebugLevel.VerboseInfo))
			{
				Debug.Log(name + " is REGISTERING KEY  " + key + "_" + state +"\ntrigger repeating: "+ IsKeyTriggerRepeating(key, state)+"\n", gameObject);
			}

			SetKeyAtStateHandler(key, state, handler);
		}

		protected override StandardEventsTypesToListen StandardEventsToListen
		{
			get {
				return StandardEventsTypesToListen.ScreenChange;
			}
		}

		protected override bool RemoveEventListenersWhenDisabling
		{
			get { return true; }
		}

		private void SetKeyAtStateHandler(KeyCode key, Enums.KeyEvent state, Action handler)
		{
			keyToKeyStateToAction[(int)key][(int)state] = handler;
		}

		private void SetKeyAtStateToTriggerRepeating(KeyCode key, Enums.KeyEvent state, bool triggerRepeating)
		{
			keyToStateToTriggerRepeating[(int) key][(int) state] = triggerRepeating;
		}

		protected override void HandleEventListeners(Enums.AddOrRemove addOrRemove)
		{
			base.HandleEventListeners(addOrRemove);
			// The same call adds or removes listeners, so subscription and unsubscription stay
			// symmetric.
			EventsManager.Listener<OnKeyDown>(addOrRemove, OnKeyDownHandler);
			EventsManager.Listener<OnKeyUp>(addOrRemove, OnKeyUpHandler);

			EventsManager.Listener<OnScreenTransitionBegin>(addOrRemove, OnScreenTransitionBegin);
			EventsManager.Listener<OnScreenTransitionEnd>(addOrRemove, OnScreenTransitionEnd);
		}

		private void OnScreenTransitionBegin(OnScreenTransitionBegin e)
		{
			waitingForScreenTransitionToEnd = true;
		}

		private void OnScreenTransitionEnd(OnScreenTransitionEnd e)
		{
			waitingForScreenTransitionToEnd = false;
		}

		protected override void OnParentScreenActivates()
		{
			base.OnParentScreenActivates();
			UpdateWaitFlags();
		}

		/// <summary>
		/// Example: if Action is held when the screen activates, its flag is set; a later down
		/// event is ignored until an up event clears it, unless the down handler is repeating.
		/// </summary>
		private void UpdateWaitFlags()
		{
			for (var i = 0; i < totalKeyCodes; i++)
			{
				var key = (KeyCode) i;
				SetKeyWaitFlag(key, InputUtils.IsThisKeyDown(key));
			}
		}

		private void OnKeyDownHandler(OnKeyDown e)
		{
			KeyPressHandler(e.Key, Enums.KeyEvent.Down);
		}

		private void OnKeyUpHandler(OnKeyUp e)
		{
			KeyPressHandler(e.Key, Enums.KeyEvent.Up);
		}

		private void KeyPressHandler(KeyCode key, Enums.KeyEvent state)
		{
			if (ShouldFireHandler(key, state)) GetHandler(key, state).Invoke();
		}

		private bool ShouldFireHandler(KeyCode key, Enums.KeyEvent state)
		{
			// Up is not gated by screen or transition state, and it invokes the up handler even
			// when that is EmptyAction.
			if (state == Enums.KeyEvent.Up)
			{
				SetKeyWaitFlag(key, false);
				return true;
			}

			if (!IsChildOfTheCurrentScreen()) return false;
			if (waitingForScreenTransitionToEnd) return false;
			// This checks the down handler, so keys with no down handler never set the wait flag.
			if (GetHandler(key, Enums.KeyEvent.Down) == Misc.EmptyAction) return false;
			// Repeating handlers fire on every down event and leave the wait flag untouched.
			if (IsKeyTriggerRepeating(key, state)) return true;
			if (IsKeyWaitFlagTrue(key)) return false;

			// For a once handler, the first down sets the flag and fires; further downs before the
			// next up are dropped.
			SetKeyWaitFlag(key, true);
			return true;
		}

		private Action GetHandler(KeyCode key, Enums.KeyEvent state)
		{
			return keyToKeyStateToAction[(int)key][(int)state];
		}

		private void SetKeyWaitFlag(KeyCode key, bool flag)
		{
			keyIsWaitingForKeyUp[(int)key] = flag;
		}

		private bool IsKeyWaitFlagTrue(KeyCode key)
		{
			return keyIsWaitingForKeyUp[(int) key];
		}

		private bool IsKeyTriggerRepeating(KeyCode key, Enums.KeyEvent state)
		{
			return keyToStateToTriggerRepeating[(int) key][(int) state];
		}
	}
}
