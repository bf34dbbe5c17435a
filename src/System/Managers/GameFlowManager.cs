/*
 * At start, raises the game-start event and then sends the screens manager straight to the default
 * initial screen. The event object comes from CreateEvents. If that has not run before MBBStart,
 * Raise receives null, logs an error and returns.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Events.GameState;

namespace Assets.Scripts.System.Managers
{
    public class GameFlowManager : ManagedBase
    {
        private OnGameStart onGameStart;

        protected override void OnMBBEnable()
        {
            base.OnMBBEnable();

            IsManager = true;
        }

        protected override void MBBStart()
        {
            base.MBBStart();

            EventsManager.Raise(onGameStart);

            MM.ScreensManager.GoToScreenImmediately(Defaults.InitialScreenType);
        }

        /// <summary>
        /// Subscribes to none of the standard event types.
        /// </summary>
        protected override StandardEventsTypesToListen StandardEventsToListen
        {
            get { return StandardEventsTypesToListen.None; }
        }

        protected override void CreateEvents()
        {
            base.CreateEvents();

            onGameStart = new OnGameStart();
        }
    }
}
