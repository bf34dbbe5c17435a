/*
 * Runs the in-game pause menu, which doubles as the game-over menu. OnGameOver hides Resume, shows
 * Highscores and the tweet item, and makes Retry the first selection; OnGameStart undoes all of
 * this. Item indices are fixed constants, so the scene's items must stay in that order, and on the
 * web player the last three items are hidden and removed. Tweeting builds a message from a random
 * line of one of two text assets, fills in the score and game link, and opens the tweet page once
 * per game over.
 */
using Assets.Scripts.Screens.Menus.Bases;
using Assets.Scripts.Screens.Menus.MenuItems;
using Assets.Scripts.Screens.PlayArea;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events.GameState;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Screens.Menus {
	[UsedImplicitly]
	public sealed class PauseMenu : MenuBase<PauseMenuItem> {
		/// <summary>
		/// Positions in MenuItems; the specific actions below are attached by these indices.
		/// </summary>
		private const int ResumeIndex           = 0;
		private const int RetryIndex            = 1;
		private const int CharSelectionIndex    = 2;
		private const int TitleIndex            = 3;
		private const int HighscoresIndex       = 4;
		private const int QuitIndex             = 5;
		private const int TweetIndex            = 6;
		private const int TweetedIndex          = 7;

		[UsedImplicitly] [SerializeField]
		private GameObject pieces;

        [UsedImplicitly] [SerializeField]
        private DynamicText gameOverText;

		[SerializeField] [UsedImplicitly]
		private TextAsset twitsText;
		
		[SerializeField] [UsedImplicitly]
		private TextAsset zeroPointsTwitsText;

		private string[] twitLines;
		private string[] zeroPointstwitLines;

		private bool isWebPlayer;
		private bool shared;

		private bool menuIsEnabled = true;

		private OnGameStart onGameStart;
		private OnRetry onRetry;

		private bool gameOver;

		protected override void MBBAwake() {
			base.MBBAwake();
			isWebPlayer                    = Application.isWebPlayer;
			InitialMenuItemIndex           = ResumeIndex;
			ResetOnScreenChange            = true;
			twitLines						= twitsText.text.Split('\n');
			zeroPointstwitLines				= zeroPointsTwitsText.text.Split('\n');
			MenuItems[TweetedIndex].Selectable = false;
			if (isWebPlayer) {
				MenuItems[TweetedIndex].gameObject.SetActive(false);
				MenuItems[TweetIndex].gameObject.SetActive(false);
				MenuItems[QuitIndex].gameObject.SetActive(false);
				// Removed from the highest index down, so each removal leaves the lower indices
				// still pointing at their items.
				MenuItems.RemoveAt(TweetedIndex);
				MenuItems.RemoveAt(TweetIndex);
				MenuItems.RemoveAt(QuitIndex);
			}
		}
		
		private string GetRandomTwitText(int points) {
			if (points == 0) {
				return zeroPointstwitLines[Random.Range(0, zeroPointstwitLines.Length - 1)];	
			}
			// Unity's integer Random.Range excludes its upper bound, so this picks a line from 1
			// to Length - 2, and the zero-points branch picks from 0 to Length - 2.
			return twitLines[Random.Range(1, twitLines.Length - 1)];
		}
		
		private string GetGameUrl() {
			return twitLines[0];
		}

		protected override void SetupSpecificActions() {
			MenuItems[ResumeIndex].AddAction(MenuItemState.Active, () => {
				// While gameOver is set, Resume ignores activation.
				if (gameOver) {
					return;
				}
				MM.ScreensManager.GoToScreen(ScreenType.PlayArea);
			});
			
			MenuItems[RetryIndex].AddAction(MenuItemState.Active, Retry);
			
			MenuItems[CharSelectionIndex].AddAction(MenuItemState.Active, () => {
				MM.ScreensManager.GoToScreen(ScreenType.CharacterSelection);
			});
			
			MenuItems[TitleIndex].AddAction(MenuItemState.Active, () => {
				MM.ScreensManager.GoToScreen(ScreenType.Title);
			});
			
			MenuItems[HighscoresIndex].AddAction(MenuItemState.Active, () => {
				MM.ScreensManager.GoToScreen(ScreenType.Highscores);
			});
			
			MenuItems[QuitIndex].AddAction(MenuItemState.Active, Application.Quit);

			if (isWebPlayer) return;


            MenuItems[TweetIndex].AddAction(MenuItemState.Active, () => {
				// shared blocks a second tweet until OnGameOver clears it, and the item is swapped
				// for the non-selectable Tweeted item.
				if (!shared) {
					shared = true;
					int score = PointsCounter.TotalScore;
					string tweetString = GetRandomTwitText(score);
					// Replaces any _SCORE_ and _URL_ markers before the message is URL-escaped;
					// for example, a score of 42 turns _SCORE_ into "42".
					tweetString = tweetString.Replace ("_SCORE_", score.ToString ());
					tweetString = tweetString.Replace ("_URL_", GetGameUrl ());
					string url = "\"http://twitter.com/intent/tweet?text=" + WWW.EscapeURL (tweetString) + "\"";
					
					MenuItems[TweetIndex].gameObject.SetActive(false);
					MenuItems[TweetedIndex].gameObject.SetActive(true);
					
					Application.OpenURL(url);
				}
			});

			MenuItems[TweetedIndex].AddAction(MenuItemState.Active, () => {
			});
		}

		protected override void SetupCommonActions() {
			foreach (var item in MenuItems) {
				// Copied so each lambda keeps its own item rather than the loop variable.
				var localItem = item;
				item.AddAction(MenuItemState.Selected, () => {
					// Selecting an item runs the Normal action of the other items, restoring their
					// normal text color, and records this item as the current one.
					RunNormalActionForAllButThisItem(localItem);
					CurrentMenuItemIndex = localItem.IndexInList;
					localItem.Text.SetTextColor(MenuDefaults.PauseMenutextHoveredColor);
				});
				item.AddAction(MenuItemState.Normal, () => {
					gameObject.SetActive(true);
					localItem.Text.SetTextColor(MenuDefaults.PauseMenutextNormalColor);
				});
			}
			
			if(isWebPlayer) return;

			// Tweeted gets an extra Selected action that puts its text back to the normal color.
			MenuItems[TweetedIndex].AddAction(MenuItemState.Selected, () => {
				MenuItems[TweetedIndex].Text.SetTextColor(MenuDefaults.PauseMenutextNormalColor);
			});
		}


		protected override void CreateEvents() {
			base.CreateEvents();
			onGameStart = new OnGameStart();
			onRetry = new OnRetry();
		}


		protected override void HandleEventListeners(AddOrRemove addOrRemove) {
			base.HandleEventListeners(addOrRemove);
			// OnGameStart is also raised by this menu's own Retry, so retrying resets the items
			// here as well.
			EventsManager.Listener<OnGameOver>(addOrRemove, OnGameOver);
			EventsManager.Listener<OnGameStart>(addOrRemove, OnGameStart);
		}

		private void OnGameOver(OnGameOver e) {
			shared = false;
			MenuItems[ResumeIndex].gameObject.SetActive(false);
			MenuItems[HighscoresIndex].gameObject.SetActive(true);
			if (!isWebPlayer) {
				MenuItems[TweetIndex].gameObject.SetActive(true);
				MenuItems[TweetedIndex].gameObject.SetActive(false);
			}
			gameOverText.gameObject.SetActive (true);
			// Resume is hidden now, so the menu starts on Retry.
			InitialMenuItemIndex = RetryIndex;
			gameOver = true;
		}

		private void OnGameStart(OnGameStart e) {
			MenuItems[ResumeIndex].gameObject.SetActive(true);
			MenuItems[HighscoresIndex].gameObject.SetActive(false);
			if (!isWebPlayer) {
				MenuItems[TweetIndex].gameObject.SetActive(false);
				MenuItems[TweetedIndex].gameObject.SetActive(false);
			}
			gameOverText.gameObject.SetActive (false);
			InitialMenuItemIndex = ResumeIndex;
			gameOver = false;
		}

		protected override void OnParentScreenActivates() {
			base.OnParentScreenActivates();
			EnableMenu();
		}

		protected override void OnParentScreenDeactivates() {
			base.OnParentScreenDeactivates();
			// Skips DisableMenu when the pieces are already hidden.
			if (!menuIsEnabled) {
				return;
			}
			DisableMenu();
		}

		protected override void CancelKeyHandler() {
			if (!gameOver) {
				base.CancelKeyHandler();
			} else {
				// After game over, the cancel key retries instead of running the base cancel
				// handling.
				Retry();
			}
		}

		public void EnableMenu() {
			pieces.SetActive(true);
			menuIsEnabled = true;
		}

		public void DisableMenu() {
			pieces.SetActive(false);
			menuIsEnabled = false;
		}

		private void Retry() {
			// Raises onGameStart, which this menu also handles, then onRetry, and then returns to
			// the play area.
			EventsManager.Raise(onGameStart);
			EventsManager.Raise(onRetry);
			MM.ScreensManager.GoToScreen(ScreenType.PlayArea);
		}
	}
}
