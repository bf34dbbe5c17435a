/*
 * Drives the Title, How to play and Highscores menus with Game.Run scripts. Vertical presses move
 * the selection with wrap-around, Action and mouse clicks run the selected item, and Back and
 * Cancel return to Title. A key held across a screen change does not fire on the new screen. On
 * Title the selected item's text is drawn at alpha 255 and the others at 140.
 */
using Xunit;

namespace Tests
{
    // Title, How to play and Highscores menus, by keys and by mouse (boot reaches Title in ~4 s).
    public class MenuTests
    {
        [Fact]
        public void TitleMovesTheSelectionAndRunsTheSelectedItem()
        {
            // Vertical -1 moves down the numbered items, so two presses go from 0_Play to
            // 2_Highscores.
            var output = Game.Run("wait 5", "press Vertical -1", "press Vertical -1", "show", "press Action", "wait 1.5");
            Assert.Contains("TitleMenu/0_Play/Text (320, 1320) text \"Play\" rgba(45,45,45,140)", output);
            Assert.Contains("TitleMenu/2_Highscores/Text (320, 1200) text \"Highscores\" rgba(45,45,45,255)", output);
            Assert.Contains("event OnScreenChange CurrentScreen=Highscores PreviousScreen=Title", output);
        }

        [Fact]
        public void TitleUpWrapsToQuitWhichEndsTheProgram()
        {
            var output = Game.Run("wait 5", "press Vertical 1", "show", "press Action", "wait 1", "show");
            Assert.Contains("TitleMenu/3_Quit/Text (320, 1140) text \"Quit\" rgba(45,45,45,255)", output);
            // Splitting on the Title header and dropping the first piece leaves one piece per
            // Title show. Only one piece means only the first show printed, so the program had
            // ended before the second.
            Assert.Single(output.Split("screen Title ")[1..]);
        }

        [Fact]
        public void HowToPlayAndHighscoresReturnToTitleByTheBackItemOrCancel()
        {
            var output = Game.Run("wait 5", "press Vertical -1", "press Action", "wait 1.5", "show", "press Action", "wait 1.5",
                                  "press Vertical 1", "press Vertical 1", "press Action", "wait 1.5", "press Cancel", "wait 1.5");
            Assert.Contains("HowToPlayMenu/0_Back/Text (2320, 1050) text \"Back to title\" rgba(0,0,0,255)", output);
            Assert.Contains("HowToPlayMenu/0_Back/Sel (2320, 1050) sprite Sel", output);
            // How to play has a single Back item, drawn selected and with no Norm sprite.
            Assert.DoesNotContain("0_Back/Norm", output);
            Assert.Contains("event OnScreenChange CurrentScreen=Title PreviousScreen=HowToPlay", output);
            Assert.Contains("event OnScreenChange CurrentScreen=Title PreviousScreen=Highscores", output);
        }

        [Fact]
        public void TheMouseHoversAndClicksMenuItems()
        {
            // Mouse and printed positions differ: the item printed at (320, 1260) is hovered by
            // the mouse at (320, 260), and Back at (2320, 1050) is hovered at (320, 50). At (10,
            // 10) nothing is hovered, so the item falls back to 140.
            var output = Game.Run("wait 5", "mouse 320 260", "show", "mouse 10 10", "show", "mouse 320 260", "click", "wait 1.5",
                                  "mouse 320 50", "click", "wait 1.5");
            Assert.Contains("1_HowToPlay/Text (320, 1260) text \"How to play\" rgba(45,45,45,255)", output);
            Assert.Contains("1_HowToPlay/Text (320, 1260) text \"How to play\" rgba(45,45,45,140)", output);
            Assert.Contains("event OnScreenChange CurrentScreen=HowToPlay PreviousScreen=Title", output);
            Assert.Contains("event OnScreenChange CurrentScreen=Title PreviousScreen=HowToPlay", output);
        }

        [Fact]
        public void AKeyHeldFromThePreviousScreenDoesNotFireOnTheNewOne()
        {
            // Action is held through the boot, so character selection opens; because the key is
            // never released, no colour is chosen.
            var held = Game.Run("wait 5", "down Action", "wait 3");
            Assert.Contains("event OnScreenChange CurrentScreen=CharacterSelection", held);
            Assert.DoesNotContain("OnPlayerChange", held);
            // Releasing the key and pressing again does choose a colour, so only the press carried
            // over from Title is ignored.
            var released = Game.Run("wait 5", "down Action", "wait 3", "up Action", "press Action");
            Assert.Contains("event OnPlayerChange", released);
        }
    }
}
