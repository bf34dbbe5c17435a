/*
 * Drives the game through scripted Game.Run commands and checks the returned text log: the intro
 * reveals the name, fades the cover and hands over to Title, and Cancel skips it for good. Between
 * cuts the log to one time window, and InOrder checks that markers come in sequence. The other
 * test classes reuse both helpers, so their handling of a missing marker affects every test that
 * calls them.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // Job 1: the game boots into the intro (company name revealed, cover faded) and moves to Title;
    // Cancel skips the intro.
    public class BootTests
    {
        [Fact]
        public void TheIntroRevealsTheNameFadesTheCoverAndHandsOverToTitle()
        {
            // The three shows fall at 0.5 s, 1.5 s and 5 s, which the markers below quote with the
            // log's two spaces before "time".
            var output = Game.Run("wait 0.5", "show", "wait 1", "show", "wait 3.5", "show");

            var atHalfSecond = Between(output, "screen Intro  time 0.50", "screen Intro  time 1.50");
            Assert.Contains("IntroRoot/Cover (320, 2240) sprite Cover rgba(0,0,0,255)", atHalfSecond);
            // The alpha pattern accepts only 1 to 249, so at half a second the name must be
            // part-way in: neither hidden at 0 nor full at 255.
            Assert.Matches("IntroRoot/Company .* rgba\\(255,255,255,([1-9]\\d?|1\\d\\d|2[0-4]\\d)\\)", atHalfSecond);
            var atOneAndAHalf = Between(output, "screen Intro  time 1.50", "CurrentScreen=Title");
            Assert.Contains("text \"(company name)\" rgba(255,255,255,255)", atOneAndAHalf);
            // The same 1-249 range, now on the black cover: by 1.5 s it has started fading out but
            // is not yet gone.
            Assert.Matches("IntroRoot/Cover .* rgba\\(0,0,0,([1-9]\\d?|1\\d\\d|2[0-4]\\d)\\)", atOneAndAHalf);

            // Order is the point here: the Title change and its jingle must come before the Intro
            // is disabled.
            InOrder(output, "event OnScreenChange CurrentScreen=Intro", "PlaySoundAndForget BackgroundWind",
                    "event OnScreenChange CurrentScreen=Title PreviousScreen=Intro", "PlaySoundAndForget TitleJingle",
                    "event OnScreenDisable Sender=Intro", "screen Title  time 5.00", "text \"Play\" rgba(45,45,45,255)");
        }

        [Fact]
        public void CancelSkipsTheIntroAndItsSequenceNeverMovesAgain()
        {
            var output = Game.Run("wait 0.5", "press Cancel", "wait 0.5", "show", "wait 4", "show");

            InOrder(output, "PlaySoundAndForget BackgroundWind", "event OnScreenDisable Sender=Intro",
                    "event OnScreenChange CurrentScreen=Title PreviousScreen=Intro", "screen Title  time 1.05", "screen Title  time 5.05");
            // Exactly two screen changes (to Intro, then to Title) over five seconds show that the
            // intro's timed hand-over never fires after Cancel.
            Assert.Equal(2, Regex.Matches(output, "event OnScreenChange").Count);
        }

        [Fact]
        public void TheCancelledSequenceIsNotHandedToTheWaitsOfALaterPause()
        {
            // Bombing and pausing at once takes three waits; the third must not be the old sequence.
            var output = Game.RunUntil(Game.Unhurt, new[] { "wait 0.5", "press Cancel" }.Concat(Game.ToPlayArea)
                .Concat(new[] { "down Bomb", "down Cancel", "up Bomb", "up Cancel", "wait 1.5" }).ToArray());
            // Reaching Pause from the play area is the whole check.
            Assert.Contains("event OnScreenChange CurrentScreen=Pause PreviousScreen=PlayArea", output);
        }

        internal static string Between(string output, string from, string to)
        {
            // Returns the text from the first from-marker up to, but not including, the next
            // to-marker after it. It returns the rest of the output when no to-marker follows, and
            // fails the test when the from-marker is missing.
            var start = output.IndexOf(from);
            Assert.True(start >= 0, "missing: " + from);
            var end = output.IndexOf(to, start);
            return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
        }

        // Each part is printed, after the one before it.
        internal static void InOrder(string output, params string[] parts)
        {
            // at moves past each part once it is found, so a part listed twice must appear twice,
            // and one match can't satisfy two parts.
            var at = 0;
            foreach (var part in parts)
            {
                var found = output.IndexOf(part, at);
                Assert.True(found >= 0, "missing, or out of order: " + part + "\n" + output);
                at = found + part.Length;
            }
        }
    }
}
