/*
 * Checks character selection, reached from Title by waiting and pressing Action. Choosing a colour
 * fires the player change before the game start and swaps the music. The selected item is
 * highlighted while the others fade, Back and Cancel return to Title, and a later choice made
 * through Pause replaces the player. Each test is one scripted Game.Run whose log is searched by
 * substring and regex.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // Character selection: the chosen colour starts the game (boot reaches Title in ~4 s).
    public class CharacterSelectionTests
    {
        /// <summary>
        /// Counts regex matches, not lines, so a line holding the pattern twice counts twice.
        /// </summary>
        private static int Count(string output, string pattern) { return Regex.Matches(output, pattern).Count; }

        [Fact]
        public void ChoosingAColourStartsTheGameWithOnlyThatPlayer()
        {
            // Vertical -1 moves off the starting Yellow item to Red, the colour the checks below
            // expect.
            var output = Game.Run("wait 5", "press Action", "wait 1.5", "press Vertical -1", "press Action", "wait 1.5", "show");
            var start = output.IndexOf("event OnPlayerChange Color=Red");
            // The game-start search begins at the player-change index, which requires the colour
            // to be set before the game starts.
            Assert.True(start >= 0 && output.IndexOf("event OnGameStart", start) > start);
            Assert.Contains("event OnScreenChange CurrentScreen=PlayArea PreviousScreen=CharacterSelection", output);
            Assert.Contains("[MasterAudio] FadeOutAllOfSound TitleJingle", output);
            Assert.Contains("[MasterAudio] PlaySoundAndForget RainbowRush", output);
            Assert.Contains("PlayerRig/PlayerRed/PlayerRed (320, 40) sprite PlayerRed", output);
            // A path nested one level below PlayerRed/PlayerRed shows that the player's child
            // pieces were created too.
            Assert.Contains("PlayerRig/PlayerRed/PlayerRed/PlayerRed/", output);
            // Every printed player path must be a Red one, so no rig of another colour is printed
            // beside it.
            Assert.Equal(Count(output, @"PlayerRig/Player\w+/"), Count(output, "PlayerRig/PlayerRed/"));
        }

        // The first visit starts on Yellow (CharacterSelectionMenu's initial item, once set before
        // MenuBase.Init selects it): its colour in text and background, Sel shown; others fade.
        [Fact]
        public void TheSelectedColourShowsAndTheOthersFadeStartingOnYellow()
        {
            // With no Vertical press, what shows is whatever the menu selects on arrival.
            var output = Game.Run("wait 5", "press Action", "wait 1.5", "show");
            Assert.Contains("1_Yellow/Text (1320, 1350) text \"Yellow\" rgba(245,238,55,255)", output);
            Assert.Contains("1_Yellow/Bg (1320, 1350) sprite Bg rgba(245,238,55,255)", output);
            Assert.Contains("1_Yellow/Sel (1320, 1350) sprite Sel rgba(255,255,255,255)", output);
            // An unselected item's text has alpha 0, and its Norm sprite is half-opaque at 128.
            Assert.Contains("0_Purple/Text (1320, 1400) text \"Purple\" rgba(45,45,45,0)", output);
            Assert.Contains("0_Purple/Norm (1320, 1400) sprite Norm rgba(255,255,255,128)", output);
            Assert.DoesNotContain("0_Purple/Sel", output);
        }

        [Fact]
        public void TheBackItemAndCancelReturnToTitle()
        {
            // Two Vertical 1 presses from Yellow reach the Back item; the second visit leaves by
            // Cancel instead.
            var output = Game.Run("wait 5", "press Action", "wait 1.5", "press Vertical 1", "press Vertical 1", "press Action", "wait 1.5",
                                  "press Action", "wait 1.5", "press Cancel", "wait 1.5");
            // Two changes to Title, one by Back and one by Cancel, and no colour was ever chosen.
            Assert.Equal(2, Count(output, "OnScreenChange CurrentScreen=Title PreviousScreen=CharacterSelection"));
            Assert.DoesNotContain("OnPlayerChange", output);
        }

        [Fact]
        public void ASecondColourChosenFromPauseSwitchesThePlayer()
        {
            // The first choice takes the default Yellow. Cancel then pauses, two Vertical -1
            // presses reach the pause's character-selection item, and one more Vertical -1 picks
            // Red.
            var output = Game.Run("wait 5", "press Action", "wait 1.5", "press Action", "wait 1.5", "press Cancel", "wait 0.5",
                                  "press Vertical -1", "press Vertical -1", "press Action", "wait 1.5", "press Vertical -1",
                                  "press Action", "wait 1.5", "show");
            Assert.Contains("event OnPlayerChange Color=Yellow", output);
            Assert.Contains("event OnPlayerChange Color=Red", output);
            Assert.Contains("PlayerRig/PlayerRed/PlayerRed (320, 40) sprite PlayerRed", output);
            // No Yellow path is printed, so the first player is gone after the switch rather than
            // kept beside Red.
            Assert.DoesNotContain("PlayerRig/PlayerYellow/", output);
        }
    }
}
