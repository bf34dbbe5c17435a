using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class PowerUpTests
    {
        private static readonly ConcurrentDictionary<string, Lazy<string>> Collected = new ConcurrentDictionary<string, Lazy<string>>();

        // To the play area with the yellow player, who then bombs every 2.5 s to stay alive while
        // the screen is shown every 0.25 s.
        private static List<string> Play()
        {
            var commands = new List<string>(Game.ToPlayArea);
            for (var i = 1; i <= 140; i++)
            {
                commands.AddRange(new[] { "wait 0.25", "show" });
                if (i % 10 == 0) commands.Add("press Bomb");
            }
            return commands;
        }

        // Plays once to see where the first power-up of the kind waits above the play area, then
        // replays the same game with the player moved under it (velocity 10 + 300 t), and returns
        // what it printed from the last show before the collection on. Commands in then go right
        // after the first show that follows the collection (a third run).
        internal static string Collect(string kind, params string[] then)
        {
            return Collected.GetOrAdd(kind + string.Join("|", then), _ => new Lazy<string>(() =>
            {
                // A lead-in to a seeded run in which the player lives to collect each kind.
                var commands = Play();
                commands.Insert(0, "wait 0.75");
                var shows = Shows(Game.Run(commands.ToArray()));
                var seen = Array.FindIndex(shows, s => s.Contains("PowerUps/" + kind + "(Clone) "));
                Assert.True(seen > 0, kind + " never came");
                var dx = X(shows[seen], "PowerUps/" + kind + "(Clone)") - X(shows[seen], "PlayerYellow/PlayerYellow");
                var hold = (Math.Sqrt(100 + 600 * Math.Abs(dx)) - 10) / 300;
                commands.InsertRange(ShowCommand(commands, seen) + 1, new[]
                {
                    "down Horizontal " + Math.Sign(dx), "wait " + hold.ToString("F2", CultureInfo.InvariantCulture), "up Horizontal"
                });
                var output = Game.Run(commands.ToArray());
                var at = output.IndexOf("event OnPlayerCollectedPowerup PowerupType=" + kind, StringComparison.Ordinal);
                Assert.True(at >= 0, kind + " was not collected");
                if (then.Length > 0)
                {
                    commands.InsertRange(ShowCommand(commands, Shows(output.Substring(0, at)).Length) + 1, then);
                    output = Game.Run(commands.ToArray());
                    at = output.IndexOf("event OnPlayerCollectedPowerup PowerupType=" + kind, StringComparison.Ordinal);
                }
                return output.Substring(output.LastIndexOf("\nscreen ", at, StringComparison.Ordinal) + 1);
            })).Value;
        }

        // What was printed before the first show, then each show (the current screen and what it shows).
        internal static string[] Shows(string output)
        {
            return ("\n" + output).Split("\nscreen ");
        }

        private static int ShowCommand(List<string> commands, int n)
        {
            return Enumerable.Range(0, commands.Count).Where(i => commands[i] == "show").ElementAt(n - 1);
        }

        internal static int X(string show, string path)
        {
            return int.Parse(Regex.Match(show, Regex.Escape(path) + @" \((-?\d+), ").Groups[1].Value);
        }

        private static double Time(string show)
        {
            return double.Parse(Regex.Match(show, @"time (\S+)").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        // The player's face, and the one its mood should show unless a bomb (Boost) is on.
        private static string Face(string show)
        {
            return Regex.Match(show, @"PlayerYellow_(\w+)Face_\d+p").Groups[1].Value;
        }

        private static string Expected(string mood, string show)
        {
            return show.Contains("PlayerRig/BombCollider ") ? "Boost" : mood;
        }

        // Collected (shows[1] ends with it): the sound, then a burst at the player in shows[2].
        private static string[] AssertCollected(string output)
        {
            var shows = Shows(output);
            Assert.Contains("[MasterAudio] PlaySoundAndForget GotHealingDye", shows[1]);
            Assert.True(Math.Abs(X(shows[2], "Bursts/Burst") - X(shows[2], "PlayerYellow/PlayerYellow")) < 80, shows[2]);
            return shows;
        }

        [Fact]
        public void EachWaitsItsDelayAboveThePlayAreaThenFallsAndLeaves()
        {
            var shows = Shows(Game.Run(Play().ToArray())).Where(s => s.StartsWith("PlayArea ")).ToArray();
            foreach (var kind in new[] { "HealingDye", "Shrinker", "UltimateDye", "Bomb" })
            {
                var path = "PowerUps/" + kind + "(Clone)";
                var first = Array.FindIndex(shows, s => s.Contains(path + " "));
                var at = path + " (" + X(shows[first], path) + ", ";
                Assert.All(shows.Skip(first).Take(8), s => Assert.Contains(at + "500)", s));
                var fell = Array.FindIndex(shows, first, s => !s.Contains(at + "500)"));
                Assert.Contains(at, shows[fell]);
                Assert.True(Array.FindIndex(shows, fell, s => !s.Contains(at)) > 0, kind + " never left");
            }
        }

        [Fact]
        public void HealingDyeGivesAnHp()
        {
            var shows = AssertCollected(Collect("HealingDye"));
            Assert.Contains("sprite Background rgba(102,102,102,255)", shows[1]);
            Assert.Contains("event OnPlayerLowHpEnd", shows[1]);
            Assert.Contains("sprite Background rgba(153,76,76,255)", shows[2]);
            Assert.Equal(Expected("Happy", shows[2]), Face(shows[2]));
        }

        [Fact]
        public void UltimateDyeGivesFullHpAndTheUltimateHappyFace()
        {
            var shows = AssertCollected(Collect("UltimateDye"));
            Assert.Contains("sprite Background rgba(255,255,255,255)", shows[2]);
            Assert.Equal(Expected("UltimateHappy", shows[2]), Face(shows[2]));
        }

        [Fact]
        public void ShrinkerShrinksThePlayerAtOnceAndToAQuarterWithShrinkForItsDuration()
        {
            var shows = AssertCollected(Collect("Shrinker", "down Shrink", "wait 0.3", "show", "up Shrink"));
            Assert.Contains("sprite PlayerYellow rgba(255,255,255,255) scale (1, 1)", shows[1]);
            Assert.Contains("sprite PlayerYellow rgba(255,255,255,255) scale (0.5, 1)", shows[2]);
            Assert.Contains("sprite PlayerYellow rgba(255,255,255,255) scale (0.25, 1)", shows[3]);
            Assert.Matches(@"/Quarter \(\d+, 58\) sprite PlayerYellow_\w+Face_25p", shows[3]);
            var full = Array.FindIndex(shows, 4, s => s.Contains("sprite PlayerYellow rgba(255,255,255,255) scale (1, 1)"));
            Assert.InRange(Time(shows[full]) - Time(shows[2]), 4.5, 5.5);
        }

        // Paused through the pill's 5 s: its time waits for the play area, then the player grows back.
        [Fact]
        public void ShrinkerTimeStopsWhileTheGameIsPaused()
        {
            var shows = Shows(Collect("Shrinker", "press Cancel", "wait 6", "press Cancel", "wait 2", "show", "press Bomb", "wait 4", "show"));
            Assert.Contains("sprite PlayerYellow rgba(255,255,255,255) scale (0.5, 1)", shows[3]);
            Assert.Contains("sprite PlayerYellow rgba(255,255,255,255) scale (1, 1)", shows[4]);
        }

        [Fact]
        public void BombGivesABombBack()
        {
            var shows = AssertCollected(Collect("Bomb"));
            var before = Regex.Matches(shows[1], "/BombRing./Star ").Count;
            var bombed = shows[1].Contains("event OnPlayerBombBegin") ? 1 : 0;
            Assert.InRange(before, 0, 3);
            Assert.Equal(before + 1 - bombed, Regex.Matches(shows[2], "/BombRing./Star ").Count);
        }

        // Red picked (one below Yellow): each dye power-up shows only its red visual.
        [Fact]
        public void ADyePowerUpShowsTheVisualOfTheChosenColour()
        {
            var show = Shows(Game.RunUntil(Game.Unhurt, "wait 4", "press Action", "wait 1.5", "press Vertical -1", "press Action",
                                           "wait 2", "press Bomb", "wait 3.5", "show")).Last();
            var visuals = Regex.Matches(show, @"PowerUps/HealingDye\(Clone\)/(\w+) ").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(Regex.Matches(show, @"PowerUps/HealingDye\(Clone\) ").Count, visuals.Length);
            Assert.NotEmpty(visuals);
            Assert.All(visuals, v => Assert.Equal("PlayerRed", v));
        }

        [Fact]
        public void ANewGameSendsEveryPowerUpBackToItsPool()
        {
            var shows = Shows(Game.Run(Play().Take(65).Concat(new[] { "press Cancel", "wait 0.2", "press Vertical -1", "press Action", "wait 1.1", "show" }).ToArray()));
            Assert.DoesNotContain("PowerUps/", shows[1]);
            Assert.Contains(shows, s => s.Contains("PowerUps/"));
            Assert.Contains("event OnRetry", shows[shows.Length - 2]);
            Assert.StartsWith("PlayArea ", shows.Last());
            Assert.DoesNotContain("PowerUps/", shows.Last());
        }
    }
}
