/*
 * Plays the yellow player in scripted runs that must finish unhurt, then measures the printed log:
 * each object's x from the show blocks, and mana percentages from the events. The helpers chain:
 * Shows splits the log into one block per show, Lines filters a block to one object's own lines, X
 * parses that line's integer x, and Mana gathers every mana value in log order. The tests build on
 * these to check movement, wall stops, shrink with mana drain, boosts and their cooldown, bombs
 * with their rings, particles, and the pieces that follow the player.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // Jobs 7-10 of the scene (move, shrink and mana, boost, bombs) and the pieces following the
    // player, played with the yellow player from its start at (320, 40).
    public class PlayerControlsTests
    {
        private const string Player = "PlayAreaRoot/PlayerRig/PlayerYellow/PlayerYellow";

        // A run in which the player is never hit.
        private static string Play(params string[] commands)
        {
            return Game.RunUntil(Game.Unhurt, Game.ToPlayArea.Concat(commands).ToArray());
        }

        // What each `show` printed, in order.
        private static string[] Shows(string output)
        {
            // Skip(1) drops the text before the first show. Each block then loses its header line
            // and keeps only the following lines indented by two spaces, so events and sounds
            // printed after a show are left out.
            return output.Split("\nscreen ").Skip(1)
                         .Select(s => string.Join("\n", s.Split('\n').Skip(1).TakeWhile(l => l.StartsWith("  ")))).ToArray();
        }

        // The shown lines of the object at this path (not its children).
        private static string[] Lines(string show, string path)
        {
            // Requiring " (" right after the path keeps child lines, whose paths continue with a
            // slash, out of the result.
            return show.Split('\n').Where(l => l.StartsWith("  " + path + " (")).ToArray();
        }

        private static float X(string show, string path)
        {
            // Single fails the test unless exactly one line matches.
            var line = Lines(show, path).Single();
            // Only an integer x matches. A line without one yields an empty group, and float.Parse
            // then throws.
            return float.Parse(Regex.Match(line, @" \((-?\d+), ").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        private static float[] Mana(string output)
        {
            // Captures digits and dots only, giving values such as 98.333336 in the order they
            // were printed.
            return Regex.Matches(output, @"ManaPercentageRemaining=([\d.]+)")
                        .Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
        }

        [Fact]
        public void HorizontalAcceleratesThePlayerUpToTheWallAndReleasingStopsIt()
        {
            var output = Play("down Horizontal 1", "wait 0.5", "show", "wait 1.5", "show",
                              "up Horizontal", "down Horizontal -1", "wait 0.5", "up Horizontal", "show", "wait 0.5", "show");
            var shows = Shows(output);
            Assert.Equal(366, X(shows[0], Player)); // 10 at once, then +300/s²
            Assert.Equal(582, X(shows[1], Player)); // 640 - 57 - 1: its right edge stays inside
            Assert.Contains("event PlayerOnEnterHorizontalBoundaries HorizontalBoundaryPosition=Right", output);
            // After 0.5 s moving left from the wall, the player has moved back but not below 500.
            Assert.InRange(X(shows[2], Player), 500, 581);
            // Once released, the next 0.5 s leave x unchanged, so the player does not drift.
            Assert.Equal(X(shows[2], Player), X(shows[3], Player));
        }

        // Left pressed while moving right, with no release between: the player stops and turns at
        // once instead of running on for a frame.
        [Fact]
        public void PressingTheOtherWayWhileMovingStopsThePlayerFirst()
        {
            var shows = Shows(Play("down Horizontal 1", "wait 0.5", "show", "down Horizontal -1", "show"));
            // Between the two shows x may only stay where it was or move left by up to 1.
            Assert.InRange(X(shows[1], Player), X(shows[0], Player) - 1, X(shows[0], Player));
        }

        // Also the mend in the scene: the mana bar measures the player after its anchors followed
        // the resize, so its length is mana × the current width.
        [Fact]
        public void ShrinkHalvesThePlayerWhileManaDrainsAndReleaseGrowsItBackAndRecoversMana()
        {
            var output = Play("down Shrink", "wait 1", "show", "up Shrink", "wait 1", "show");
            // Takes the mana events before the first show and keeps those below 100, so the
            // drain's first steps are 98.333336, 96.666664 and 95, equal drops of about 1.67.
            var mana = Mana(output.Substring(0, output.IndexOf("\nscreen "))).Where(m => m < 100).ToArray();
            Assert.Equal(new[] { 98.333336f, 96.666664f, 95f }, mana.Take(3));
            var shows = Shows(output);
            Assert.Contains("scale (0.5, 1)", Lines(shows[0], Player).Single());
            var bar = X(shows[0], "PlayAreaRoot/PlayerRig/ManaBar/R") - X(shows[0], "PlayAreaRoot/PlayerRig/ManaBar/L");
            // The bar is R minus L, expected to be 0.5 × 114 × mana / 100 within 1. For example,
            // at 95 mana that is 54.15, so the bar must measure between 53.15 and 55.15.
            Assert.InRange(bar, 0.5f * 114 * mana.Last() / 100 - 1, 0.5f * 114 * mana.Last() / 100 + 1);

            Assert.Contains("scale (1, 1)", Lines(shows[1], Player).Single());
            // The last mana value is above the lowest, so mana recovered after Shrink was
            // released.
            Assert.True(Mana(output).Last() > Mana(output).Min());
        }

        [Fact]
        public void ShrinkReleasedAtAWallThenPushedAwayBoostsToTheOtherWallThenCoolsDown()
        {
            // First, shrink and hold left for 2 s to reach the left wall, then release both and
            // push right.
            var output = Play("down Shrink", "down Horizontal -1", "wait 2", "up Horizontal", "up Shrink", "down Horizontal 1", "wait 0.3",
                              // at once again from the right wall: cooling down, a plain move
                              "down Shrink", "wait 0.4", "up Horizontal", "up Shrink", "down Horizontal -1", "wait 0.2", "up Horizontal",
                              "show", "wait 1",
                              // after the second: a boost to the left
                              "down Shrink", "down Horizontal 1", "wait 0.5", "up Horizontal", "up Shrink", "down Horizontal -1", "wait 0.5", "show");
            var boosts = Regex.Matches(output, @"event PlayerOnBoostBegin BoostDirection=(\w+)").Select(m => m.Groups[1].Value);
            // Only two boosts happen: the try at the right wall during the cooldown makes none.
            Assert.Equal(new[] { "Right", "Left" }, boosts);
            var start = output.IndexOf("BoostDirection=Right");
            var first = output.Substring(start, output.IndexOf("event PlayerOnBoostEnd", start) - start);
            // The boost's first events, in order: its direction, then immortality begins.
            Assert.StartsWith("BoostDirection=Right\nevent OnPlayerBecameImmortalBegin", first);
            Assert.Contains("[MasterAudio] PlaySoundAndForget OnPlayerBoost", first);
            // The first boost ends by reaching the right wall, with at most one move event after
            // it.
            Assert.Matches(@"PlayerOnEnterHorizontalBoundaries HorizontalBoundaryPosition=Right\n(event PlayerOnMove\n)?$", first);
            var shows = Shows(output);
            Assert.InRange(X(shows[0], Player), 450, 581);
            // The left boost stops at 58, 640 minus 582, mirroring the right-wall stop.
            Assert.Equal(58, X(shows[1], Player));
        }

        [Fact]
        public void GameStartAndBombFireABombThatGrowsSpinsEnemiesAwayAndHidesARing()
        {
            var output = Play("show", "press Bomb", "wait 0.2", "show", "wait 1", "show");
            // The initial bomb is looked for only before the play-area change, so it fires as the
            // game starts.
            Assert.Contains("event OnPlayerBombBegin BombRadius=800 InitialBomb=True", output.Substring(0, output.IndexOf("CurrentScreen=PlayArea")));
            var shows = Shows(output);
            Assert.Equal(4, shows[0].Split('\n').Count(l => l.Contains("/Star ")));

            var bomb = Regex.Match(output, @"\[MasterAudio\] PlaySoundAndForget OnPlayerBomb\nevent OnPlayerBombBegin BombRadius=([\d.]+) InitialBomb=False");
            // The pressed bomb's radius must lie between 500 and 800.
            Assert.InRange(float.Parse(bomb.Groups[1].Value, CultureInfo.InvariantCulture), 500, 800);
            // One ring star fewer after one bomb: a ring is hidden per bomb used.
            Assert.Equal(3, shows[1].Split('\n').Count(l => l.Contains("/Star ")));
            // At 0.2 s the bomb collider is printed but not yet at full scale.
            Assert.DoesNotContain("scale (1, 1)", Lines(shows[1], "PlayAreaRoot/PlayerRig/BombCollider").Single());

            var bombing = output.Substring(bomb.Index, output.IndexOf("event OnPlayerBombEnd", bomb.Index) - bomb.Index);
            Assert.Contains("event OnEnemyHitPlayer", bombing);
            // During the bomb, enemies report hitting the player, but the player never reports
            // being hit.
            Assert.DoesNotContain("event OnPlayerHitByEnemy", bombing);
            // By 1.2 s the collider is no longer printed.
            Assert.Empty(Lines(shows[2], "PlayAreaRoot/PlayerRig/BombCollider"));
        }

        [Fact]
        public void ImmortalParticlesFollowThePlayerDuringABombAndStopAfter()
        {
            var shows = Shows(Play("press Bomb", "wait 0.2", "show", "wait 3", "show"));
            // The particles share the player's x while the bomb lasts.
            Assert.Equal(X(shows[0], Player), X(shows[0], "PlayAreaRoot/PlayerRig/ImmortalParticles"));
            Assert.Contains("particles playing", Lines(shows[0], "PlayAreaRoot/PlayerRig/ImmortalParticles").Single());
            // By 3.2 s the particles are no longer printed.
            Assert.Empty(Lines(shows[1], "PlayAreaRoot/PlayerRig/ImmortalParticles"));
        }

        [Fact]
        public void TouchingAWallPlaysItsEnterBurstAndLeavingItItsExitBurstOnThatSideOnly()
        {
            var shows = Shows(Play("down Horizontal -1", "wait 1.5", "show", "up Horizontal", "down Horizontal 1", "wait 0.3", "show"));
            Assert.Contains("particles playing", Lines(shows[0], "PlayAreaRoot/LeftLimit/EnterBurst").Single());
            Assert.Contains("particles playing", Lines(shows[1], "PlayAreaRoot/LeftLimit/ExitBurst").Single());
            // No show prints a RightLimit line, so only the side that was touched bursts.
            Assert.All(shows, s => Assert.DoesNotContain("RightLimit/", s));
        }

        [Fact]
        public void BombWithNoBombsLeftDoesNothing()
        {
            // Each bomb is over within 0.95 s; the fifth press ends the run, so every Bomb power-up
            // counted came before it.
            var output = Play(Enumerable.Repeat(new[] { "press Bomb", "wait 0.95" }, 4).SelectMany(c => c).Append("press Bomb").Append("show").ToArray());
            var collected = Regex.Matches(output, "PowerupType=Bomb").Count;
            // Non-initial bombs must equal four plus one per collected Bomb power-up, so no press
            // beyond that stock fires.
            Assert.Equal(4 + collected, Regex.Matches(output, "InitialBomb=False").Count);
            // No ring stars remain in the last show.
            Assert.DoesNotContain("/Star ", Shows(output).Last());
        }

        // A Bomb power-up shows the first hidden ring again, so the hidden rings are no longer the
        // first ones: the next game start must still show all four.
        [Fact]
        public void AGameStartShowsTheFourRingsAgain()
        {
            var output = Game.Run(Game.ToPlayArea.Concat(new[] { "press Bomb", "wait 1.2", "press Bomb", "wait 20", "press Cancel", "wait 2.5", "show" }).ToArray());
            // Two initial bombs mean a second game start followed the long wait and Cancel.
            Assert.Equal(2, Regex.Matches(output, "InitialBomb=True").Count);
            Assert.Equal(4, Shows(output).Last().Split('\n').Count(l => l.Contains("/Star ")));
        }

        [Fact]
        public void ThePiecesFollowThePlayerAsItMovesAndShrinks()
        {
            var show = Shows(Play("down Horizontal 1", "wait 0.5", "up Horizontal", "down Shrink", "wait 0.3", "show")).Single();
            var x = X(show, Player);
            // 366 again, as after the same 0.5 s in the first test; shrinking did not move the
            // player.
            Assert.Equal(366, x);
            Assert.Contains("scale (0.5, 1)", Lines(show, "PlayAreaRoot/PlayerRig/Background").Single());
            Assert.Equal(x, X(show, "PlayAreaRoot/PlayerRig/Background"));
            var face = show.Split('\n').Single(l => l.StartsWith("  " + Player + "/PlayerYellow/"));
            // The face child uses the 50p sprite at the player's x, so it follows the shrink.
            Assert.Matches(@"/Half \(366, 58\) sprite PlayerYellow_\w+Face_50p", face);
            // The mana bar's midpoint stays within 1 of the player's x.
            Assert.InRange((X(show, "PlayAreaRoot/PlayerRig/ManaBar/L") + X(show, "PlayAreaRoot/PlayerRig/ManaBar/R")) / 2, x - 1, x + 1);
            foreach (var ring in new[] { 1, 2, 3, 4 })
            {
                // Each ring star must lie within 29 of the player's x.
                Assert.InRange(X(show, "PlayAreaRoot/PlayerRig/BombRing" + ring + "/Star"), x - 29, x + 29);
            }
        }
    }
}
