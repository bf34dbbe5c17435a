/*
 * Plays the intro in order: the company name fades in, a full-screen black cover fades out, and
 * after a delay the screen hands over to the title screen and deactivates itself. All steps run as
 * one TaskQueue that PlayIntroSequence builds and registers with TaskManager. The fade steps are
 * polled with elapsed time and report when their target alpha is reached. A cancel press before
 * the handover stops and removes the queue and jumps straight to the title. The flags
 * transitioningToTitleScreen and cancelPressed keep the cancel path and the queued handover from
 * both running.
 */
#region

using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers.TaskManager;
using JetBrains.Annotations;
using UnityEngine;
using Debug = UnityEngine.Debug;

#endregion

namespace Assets.Scripts.Screens
{
    public sealed class IntroScreen : GameScreenBase
    {
        [JetBrains.Annotations.UsedImplicitly]
        [SerializeField]
        private tk2dSprite coveringBackground;

        [SerializeField]
        [JetBrains.Annotations.UsedImplicitly]
        private tk2dSprite background;

        [JetBrains.Annotations.UsedImplicitly]
        [SerializeField]
        private DynamicText companyNameText;

        [SerializeField]
        [JetBrains.Annotations.UsedImplicitly]
        [Range(0.1f, 10)]
        private float delayToTransitioningToTitleScreen;

        [SerializeField]
        [Range(0.1f, 10)]
        [JetBrains.Annotations.UsedImplicitly]
        private float timeToBackgroundFadeout;

        [SerializeField]
        [Range(0.1f, 10)]
        [JetBrains.Annotations.UsedImplicitly]
        private float companyNameRevealTime;

        [JetBrains.Annotations.UsedImplicitly]
        [SerializeField]
        private EaserEase companyNameRevealEasing;

        [JetBrains.Annotations.UsedImplicitly]
        [SerializeField]
        private EaserEase backgroundFadeOutEasing;

        /// <summary>
        /// The queue sets this just before GoToTitleScreen; once it is true, cancel is ignored, so
        /// the title screen is not requested a second time.
        /// </summary>
        private bool transitioningToTitleScreen;

        [JetBrains.Annotations.UsedImplicitly]
        [Range(0.1f, 10)]
        [SerializeField]
        private float transitionToTitleScreenDuration = 1f;

        private readonly string screenTransitionTimeout = "timeout when waiting for the intro screen to transition";
        /// <summary>
        /// Makes the skip path in OnCancelKeyDownHandler run at most once.
        /// </summary>
        private bool cancelPressed;

        /// <summary>
        /// PlayIntroSequence stores the chain's result back here, and the chain's last step removes
        /// this same queue from TaskManager.
        /// </summary>
        private TaskQueue introSequence = new TaskQueue(QueueTypes.Reusable);

        public override ScreenType ScreenType
        {
            get { return ScreenType.Intro; }
        }

        protected override void MBBAwake()
        {
            base.MBBAwake();

            coveringBackground.scale = new Vector3(SizesAndOffsets.MaxCoordinateX * 0.5f,
                                                   SizesAndOffsets.MaxCoordinateY * 0.5f, 0);
        }

        public void PlayIntroSequence()
        {
            // The two fade predicates set alpha as a side effect, so the cover starts fading only
            // after the name is opaque. The cover object is deactivated before the delay. The flag
            // is raised before the handover so that a late cancel is ignored.
            introSequence = introSequence.WaitUntil(CompanyNameIsRevealedEnough, 10f,
                                                    "timeout when waiting for the company name to become opaque")
                                         .ThenWaitUntil(BlackCoverIsTransparent, 10f,
                                                        "timeout when waiting for the black cover to become transparent")
                                         .Then(DisableCoveringBackground)
                                         .ThenWaitFor(delayToTransitioningToTitleScreen)
                                         .Then(() => transitioningToTitleScreen = true)
                                         .Then(GoToTitleScreen)
                                         .ThenWaitUntil(NotTheCurrentScreen, 10, screenTransitionTimeout)
                                         .Then(DisableThisGameObject)
                                         .Then(() => TaskManager.RemoveQueueIfExists(introSequence));

            TaskManager.AddQueue(introSequence);

            introSequence.Start();
        }


        protected override void OnCancelKeyDownHandler()
        {
            if (transitioningToTitleScreen || cancelPressed)
                return;

            cancelPressed = true;

            introSequence.Stop();
            TaskManager.RemoveQueueIfExists(introSequence);

            // Switches immediately, unlike the timed switch in GoToTitleScreen, because the intro
            // is being skipped.
            MM.ScreensManager.GoToScreenImmediately(ScreenType.Title);

            DisableThisGameObject();
        }

        protected override void OnParentScreenActivates()
        {
            base.OnParentScreenActivates();

            //ignore first call from thebase,
            //because that is the call not managed by the screensManager
            if (IsCurrentScreen)
            {
                coveringBackground.gameObject.SetActive(true);
                MasterAudio.PlaySoundAndForget("BackgroundWind");
                PlayIntroSequence();
            }
        }

        /// <summary>
        /// Sets the name's alpha from the eased progress time / companyNameRevealTime, then reports
        /// whether that alpha is approximately 1. With a 2 second reveal time, time 1 gives
        /// progress 0.5 to the easing function.
        /// </summary>
        private bool CompanyNameIsRevealedEnough(float time)
        {
            global::System.Func<bool> isComplete = ()=> Mathf.Approximately(companyNameText.color.a, 1);

            companyNameText.SetAlpha(Easer.Ease(companyNameRevealEasing, 0, 1, time / companyNameRevealTime));

            return isComplete();
        }

        /// <summary>
        /// Works like CompanyNameIsRevealedEnough but for the cover: it eases alpha from 1 to 0
        /// over timeToBackgroundFadeout and finishes once alpha is approximately 0.
        /// </summary>
        private bool BlackCoverIsTransparent(float time)
        {
            global::System.Func<bool> isComplete = () => Mathf.Approximately(coveringBackground.color.a, 0);

            coveringBackground.SetAlpha(Easer.Ease(backgroundFadeOutEasing, 1, 0, time/timeToBackgroundFadeout));

            return isComplete();
        }

        private void GoToTitleScreen()
        {
            MM.ScreensManager.GoToScreenTakingThisLong(ScreenType.Title, transitionToTitleScreenDuration);
        }

        /// <summary>
        /// Ignores its time argument; the queue waits on this until the screen manager has made
        /// another screen current.
        /// </summary>
        private bool NotTheCurrentScreen(float t)
        {
            return !IsCurrentScreen;
        }

        private void DisableCoveringBackground()
        {
            coveringBackground.gameObject.SetActive(false);
        }

        private void DisableThisGameObject()
        {
            gameObject.SetActive(false);
        }
    }
}
