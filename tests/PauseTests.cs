/*
 * Covers the pause and game-over menu opened from the play area. Pausing freezes the run clock and
 * the music, and Retry restarts with an initial bomb and full mana. The menu's items lead to
 * character selection, Title, Highscores and quit, and Tweet opens a link once. Run prepends a
 * shared start script, After cuts the log at a marker so later asserts see only what followed, and
 * Line picks one printed line for exact comparison.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    // The pause menu, the game-over menu, retry, tweet and quit, through the start's scene.
    public class PauseTests
    {
        // Boot, Play, the first colour: the play area is current.

        // The player has 1 HP: enemies end the game well within this wait.
        private static readonly string[] ToGameOver = Game.ToPlayArea.Concat(new[] { "wait 30" }).ToArray();

        private static string Run(string[] start, params string[] commands)
        {
            // The start commands run first, then the test's own.
            return Game.Run(start.Concat(commands).ToArray());
        }

        private static string After(string output, string marker)
        {
            // Returns everything after the first match of the marker, with the marker left out,
            // and fails the test if the marker is missing. Chained calls narrow the log one step
            // at a time.
            var i = output.IndexOf(marker);
            Assert.True(i >= 0, marker + " not found");
            return output.Substring(i + marker.Length);
        }

        private static string Line(string output, string start)
        {
            // Returns the first line whose text, with leading spaces trimmed, begins with start.
            // First throws when no line matches, which also fails the test.
            return output.Split('\n').First(l => l.TrimStart().StartsWith(start));
        }

        [Fact]
        public void CancelPausesPlayUntilResumeOrCancel()
        {
            // Action on the pause menu's initial item resumes, as the asserts on resumed show.
            var output = Run(Game.ToPlayArea, "show", "press Cancel", "wait 10", "press Action", "wait 1.1", "show",
                             "press Cancel", "wait 1", "press Cancel", "wait 1.1");
            var paused = After(output, "event OnScreenChange CurrentScreen=Pause PreviousScreen=PlayArea");
            Assert.Contains("event OnScreenPauseEnd Sender=Pause", paused);
            Assert.Contains("event OnScreenPauseBegin Sender=PlayArea", paused);
            Assert.Contains("[MasterAudio] PauseSoundGroup RainbowRush", paused);
            // resumed holds only the text after the return to play, so Line below finds the first
            // time shown after the pause, while Line on output finds the one shown before it.
            var resumed = After(paused, "event OnScreenChange CurrentScreen=PlayArea PreviousScreen=Pause");
            Assert.Contains("event OnScreenPauseBegin Sender=Pause", resumed);
            Assert.Contains("[MasterAudio] UnpauseSoundGroup RainbowRush", resumed);
            // Ten seconds paused: the run time did not go on.
            Assert.Equal(Line(output, "PlayAreaRoot/Hud/CurrentTime"), Line(resumed, "PlayAreaRoot/Hud/CurrentTime"));
            // Cancel pauses again and Cancel returns.
            var again = After(resumed, "event OnScreenChange CurrentScreen=Pause PreviousScreen=PlayArea");
            // again is cut after the second pause, so this change is the Cancel return, not the
            // earlier Action resume.
            Assert.Contains("event OnScreenChange CurrentScreen=PlayArea PreviousScreen=Pause", again);
        }

        [Fact]
        public void RetryRestartsTheGame()
        {
            // The player lives until the pause (the game is seeded; see Game.RunUntil).
            var output = Game.RunUntil(o => Game.Unhurt(o.Split("CurrentScreen=Pause")[0]),
                                       Game.ToPlayArea.Concat(new[] { "wait 3", "down Shrink", "wait 1", "show", "press Cancel", "up Shrink", "wait 1",
                                                                      "press Vertical -1", "press Action", "wait 1.1", "show" }).ToArray());
            // The shown player at half width, with 4 or 5 s on the clock, is the state before the
            // retry.
            Assert.Contains("PlayerYellow/PlayerYellow (320, 40) sprite PlayerYellow rgba(255,255,255,255) scale (0.5, 1)", output);
            Assert.Matches("CurrentTime .* text \"00:0[45]\"", output);
            // The nested After skips the first game start, so the checks below see only the
            // retry's.
            var retried = After(After(output, "CurrentScreen=Pause PreviousScreen=PlayArea"), "event OnGameStart");
            Assert.Contains("event OnPlayerBombBegin BombRadius=800 InitialBomb=True", retried);
            retried = After(retried, "event OnRetry");
            // After OnRetry the play area resets itself and mana is refilled to 100.
            Assert.Contains("event OnScreenReset ScreenToReset=PlayArea Sender=PlayArea", retried);
            Assert.Contains("event OnPlayerManaChange ManaPercentageRemaining=100", retried);
            retried = After(retried, "event OnScreenChange CurrentScreen=PlayArea PreviousScreen=Pause");
            Assert.Contains("[MasterAudio] PlaySoundAndForget RainbowRush", retried);
            // Full scale and 0-1 s on the clock: neither the held shrink nor the elapsed time
            // survives the retry.
            Assert.Contains("PlayerYellow/PlayerYellow (320, 40) sprite PlayerYellow rgba(255,255,255,255) scale (1, 1)", retried);
            Assert.Matches("CurrentTime .* text \"00:0[01]\"", retried);
        }

        [Fact]
        public void RetryResetsTheRainbowWithItsScreen()
        {
            // One Vertical -1 from Resume selects Retry.
            var output = Run(Game.ToPlayArea, "press Cancel", "wait 1", "press Vertical -1", "press Action", "wait 1.1");
            // The Rainbow ends its rainbow on OnRetry and again on its screen's reset, though no rainbow showed yet.
            var retried = After(output, "event OnRetry").Split("event OnScreenTransitionBegin")[0];
            // A split yields one more piece than there are markers, counted only in the text
            // before the transition begins.
            Assert.Equal(2, retried.Split("event OnRainbowTimeEnd").Length - 1);
        }

        [Fact]
        public void PauseItemsGoToCharacterSelectionAndTitle()
        {
            // Two downs reach character selection, where Action picks a colour and play resumes.
            // Cancel then pauses again, and three downs reach the item that goes to Title.
            var output = Run(Game.ToPlayArea, "press Cancel", "wait 1", "press Vertical -1", "press Vertical -1", "press Action",
                             "wait 1.5", "press Action", "wait 2", "press Cancel", "wait 1",
                             "press Vertical -1", "press Vertical -1", "press Vertical -1", "press Action", "wait 1.5");
            var charSel = After(output, "event OnScreenChange CurrentScreen=CharacterSelection PreviousScreen=Pause");
            var play = After(charSel, "event OnScreenChange CurrentScreen=PlayArea PreviousScreen=CharacterSelection");
            Assert.Contains("event OnScreenChange CurrentScreen=Title PreviousScreen=Pause", play);
        }

        [Fact]
        public void QuitSavesTheTotalsAndEnds()
        {
            // A fresh temporary folder is handed to Game.RunIn, so the prefs file read below comes
            // only from this run.
            var dir = Directory.CreateTempSubdirectory("game").FullName;
            // Four Vertical -1 presses move from Resume to the 5_Quit item.
            var output = Game.RunIn(dir, Game.ToPlayArea.Concat(new[] { "wait 3", "press Cancel", "wait 1",
                "press Vertical -1", "press Vertical -1", "press Vertical -1", "press Vertical -1", "show",
                "press Action", "wait 1", "show" }).ToArray());
            Assert.Contains("5_Quit/Text (1320, 165) text \"Quit\" rgba(255,255,255,255)", output);
            // Only one printed line starts with "screen ", so the show after Action printed
            // nothing: the program had ended.
            Assert.Single(output.Split('\n'), l => l.StartsWith("screen "));
            var prefs = File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt"));
            Assert.Contains("TotalPoints=0", prefs);
            // TotalTime must start with a non-zero digit, so some play time was saved even though
            // no points were scored.
            Assert.Matches("TotalTime=[1-9]", prefs);
        }

        [Fact]
        public void GameOverMenuHidesResumeAndCancelRetries()
        {
            // On game over, Cancel runs Retry, as the game start and OnRetry that follow the pause
            // change show.
            var output = Run(ToGameOver, "show", "press Cancel", "wait 1.1");
            var over = After(output, "event OnScreenChange CurrentScreen=Pause PreviousScreen=PlayArea");
            Assert.Contains("PauseRoot/PauseMenu/GameOverText (1320, 440) text \"Game over\"", over);
            // Resume is not printed on the game-over menu, while the other items keep their
            // numbered names.
            Assert.DoesNotContain("0_Resume", over);
            Assert.Contains("1_Retry/Text (1320, 345) text \"Retry\" rgba(255,255,255,255)", over);
            Assert.Contains("4_Highscores/Text", over);
            Assert.Contains("6_Tweet/Text", over);
            var retried = After(over, "event OnGameStart");
            Assert.Contains("event OnRetry", retried);
            Assert.Contains("event OnScreenChange CurrentScreen=PlayArea PreviousScreen=Pause", retried);
        }

        [Fact]
        public void TweetOpensTheUrlOnceAndHighscoresFollows()
        {
            // Clicks the Tweet item twice, then clicks Highscores.
            var output = Run(ToGameOver, "mouse 320 120", "click", "click", "show", "mouse 320 210", "click", "wait 1.1");
            // Exactly one line opens a link despite two clicks: after the first click, Tweet is
            // replaced by the Tweeted item.
            Assert.Single(output.Split('\n'), l => l.StartsWith("[OpenURL] "));
            Assert.Contains("[OpenURL] \"http://twitter.com/intent/tweet?text=", output);
            // The shared link appears percent-encoded inside the text parameter.
            Assert.Contains("http%3A%2F%2Fexample.com%2F\"", output);
            var shown = After(output, "screen Pause");
            Assert.Contains("7_Tweeted/Text (1320, 75) text \"Tweeted\"", shown);
            Assert.DoesNotContain("6_Tweet/", shown);
            Assert.Contains("event OnScreenChange CurrentScreen=Highscores PreviousScreen=Pause", shown);
        }
    }
}
