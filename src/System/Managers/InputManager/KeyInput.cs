/*
 * Polls every key in InputConstants.ProcessedKeys each physics step and raises OnKeyDown and
 * OnKeyUp events through the base class.
 */
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Input;
using Assets.Scripts.System.Managers.Bases;
using JetBrains.Annotations;

namespace Assets.Scripts.System.Managers.InputManager
{
    [UsedImplicitly]
    public class KeyInput : KeyInputBase< OnKeyDown, OnKeyUp >
    {
        private int totalKeys;

        protected override void MBBAwake()
        {
            base.MBBAwake();

            // The count is cached once here. Entries added to the list afterwards are not polled,
            // and the handler relies on MBBAwake running before the first physics step.
            totalKeys = InputConstants.ProcessedKeys.Count;
        }

        /// <summary>
        /// Keys are handled in list order, each through the base class's down and up logic.
        /// </summary>
        protected override void KeyInputHandler()
        {
            for (int i = 0; i < totalKeys; i++)
            {
                HandleKey(InputConstants.ProcessedKeys[i]);
            }
        }

        protected override void RegisterInitialKeyStatuses()
        {
            for (int i = 0; i < totalKeys; i++)
            {
                KeyStatusFlags.Add(i, KeyEvent.Up);
            }
        }

        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get { return StandardEventsTypesToListen.None; }
        }

        /// <summary>
        /// Both events carry this component as their source and are reused for every key.
        /// </summary>
        protected override void CreateEvents()
        {
            base.CreateEvents();

            OnKeyDown = new OnKeyDown(this);
            OnKeyUp = new OnKeyUp(this);
        }
    }
}
