/*
 * Drains mana while the player is shrunk and refills it otherwise, reporting the remaining
 * percentage on each change. Three reusable task queues are built in MBBAwake. The eater consumes
 * a fixed amount per interval until empty, the giver recovers until full, and a monitor restarts
 * the giver when mana is empty or both are paused. Resize events switch between eater and giver.
 * Pauses halt all three queues, and game start or screen reset refill mana completely.
 */
#region

using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.Player;
using Assets.Scripts.System.Managers;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using UnityEngine;

#endregion

namespace Assets.Scripts.Player
{
    [UsedImplicitly]
    public sealed class PlayerMana : Components.Bases.PlayerComponentBase
    {
        [SerializeField] [UsedImplicitly] [Range(50, 500)]
        private float totalMana = 300;

        [SerializeField] [UsedImplicitly] [Range(0.01f, 3)]
        private float manaConsumptionInterval = 0.2f;

        [UsedImplicitly] [Range(10, 50)] [SerializeField]
        private float manaToConsumePerInterval = 5;

        [UsedImplicitly] [SerializeField] [Range(0.01f, 2)]
        private float manaRecoverInterval = 0.5f;

        [UsedImplicitly] [SerializeField] [Range(10, 100)]
        private float manaToRecoverPertInterval = 10;

        /// <summary>
        /// Not serialized, so the monitor delay is always 0.2 seconds regardless of inspector
        /// settings.
        /// </summary>
        private float manaMonitoringInterval = 0.2f;
        private TaskQueue manaEaterTask;
        private TaskQueue manaGiverTask;
        private TaskQueue manaMonitor;

        private OnPlayerManaChange onPlayerManaChange;
        private bool playerIsShrunk;
        /// <summary>
        /// Counts up from 0 (full) to totalMana (empty). The remaining mana is derived from it
        /// rather than stored.
        /// </summary>
        private float totalConsumedMana;

        private float TotalManaToConsume => manaToConsumePerInterval * totalMana;

        /// <summary>
        /// With totalMana 300 and 75 consumed, this gives 100 × 225 / 300 = 75.
        /// </summary>
        private float PercentageOfManaRemaining =>
            Mathf.Clamp(100 * (totalMana - totalConsumedMana) / totalMana, 0, 100);

        protected override void MBBAwake()
        {
            base.MBBAwake();
            manaEaterTask = new TaskQueue(QueueTypes.Reusable);
            manaGiverTask = new TaskQueue(QueueTypes.Reusable);
            manaMonitor = new TaskQueue(QueueTypes.Reusable);
            totalConsumedMana = 0;

            // After one monitoring interval, starts refilling if mana is exhausted or neither
            // drain nor refill is running.
            manaMonitor = manaMonitor.WaitFor(manaMonitoringInterval).Then(() =>
            {
                if (ManaIsEmpty() || (manaGiverTask.IsPaused && manaEaterTask.IsPaused)) manaGiverTask.Restart();
            });

            // With the defaults, recovers 10 every 0.5 seconds and restarts itself until full. An
            // empty bar of 300 refills in 30 steps, or 15 seconds.
            manaGiverTask = manaGiverTask.WaitFor(manaRecoverInterval)
                .Then(() => { RecoverMana(manaToRecoverPertInterval); })
                .Then(() =>
                {
                    if (!ManaIsFull()) manaGiverTask.Restart();
                });

            // With the defaults, consumes 5 every 0.2 seconds until empty. A full bar of 300
            // drains in 60 steps, or 12 seconds.
            manaEaterTask = manaEaterTask.WaitFor(manaConsumptionInterval)
                .Then(() => { ConsumeMana(manaToConsumePerInterval); })
                .Then(() =>
                {
                    if (!ManaIsEmpty()) manaEaterTask.Restart();
                });

            TaskManager.AddQueue(manaGiverTask);
            TaskManager.AddQueue(manaEaterTask);
            TaskManager.AddQueue(manaMonitor);
            manaMonitor.Start();
        }

        /// <summary>
        /// Exact boundaries are reachable because ConsumeMana and RecoverMana clamp to totalMana
        /// and 0. Approximately still tolerates float drift.
        /// </summary>
        private bool ManaIsEmpty() { return Mathf.Approximately(totalConsumedMana, totalMana); }

        private bool ManaIsFull() { return Mathf.Approximately(totalConsumedMana, 0); }

        private void ConsumeMana(float amount)
        {
            totalConsumedMana = Mathf.Min(totalMana, totalConsumedMana + amount);
            RaiseManaChangedEvent();
        }

        private void RecoverMana(float amount)
        {
            totalConsumedMana = Mathf.Max(0, totalConsumedMana - amount);
            RaiseManaChangedEvent();
        }

        /// <summary>
        /// After zeroing, RecoverMana clamps at 0, so this mainly raises a change event that
        /// reports 100 percent.
        /// </summary>
        private void FullyRecoverMana()
        {
            totalConsumedMana = 0;
            RecoverMana(totalMana);
        }

        private void RaiseManaChangedEvent()
        {
            onPlayerManaChange.ManaPercentageRemaining = PercentageOfManaRemaining;
            EventsManager.Raise(onPlayerManaChange);
        }

        protected override StandardEventsTypesToListen StandardEventsToListen =>
            StandardEventsTypesToListen.GameStart | StandardEventsTypesToListen.PauseBegin |
            StandardEventsTypesToListen.PauseEnd | StandardEventsTypesToListen.ScreenReset;

        protected override void CreateEvents()
        {
            base.CreateEvents();
            onPlayerManaChange = new OnPlayerManaChange(this);
        }

        protected override void HandleEventListeners(AddOrRemove addOrRemove)
        {
            base.HandleEventListeners(addOrRemove);
            EventsManager.Listener<PlayerOnResize>(addOrRemove, OnPlayerResizeHandler);
        }

        /// <summary>
        /// Shrinking starts the drain and pauses refilling; growing does the reverse.
        /// </summary>
        private void OnPlayerResizeHandler(PlayerOnResize e)
        {
            if (e.Sender.IsShrunk)
            {
                playerIsShrunk = true;
                manaEaterTask.Restart();
                manaGiverTask.PauseCurrentStep();
            }
            else
            {
                playerIsShrunk = false;
                manaEaterTask.PauseCurrentStep();
                manaGiverTask.Restart();
            }
        }

        protected override void OnParentScreenPauseBegin()
        {
            base.OnParentScreenPauseBegin();
            manaEaterTask.PauseCurrentStep();
            manaGiverTask.PauseCurrentStep();
            manaMonitor.PauseCurrentStep();
        }

        /// <summary>
        /// Only the queue that matches the size state is resumed, so a paused queue for the other
        /// state stays idle.
        /// </summary>
        protected override void OnParentScreenPauseEnd()
        {
            base.OnParentScreenPauseEnd();
            if (playerIsShrunk) manaEaterTask.ResumeCurrentStep();
            else manaGiverTask.ResumeCurrentStep();
            manaMonitor.ResumeCurrentStep();
        }

        protected override void OnParentScreenReset()
        {
            base.OnParentScreenReset();
            FullyRecoverMana();
        }

        protected override void OnGameStart()
        {
            base.OnGameStart();
            FullyRecoverMana();
        }
    }
}
