using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class EnemyTests
    {
        // To the play area with the yellow player, then the given commands.
        private static string[] Play(params string[] commands)
        {
            return Game.ToPlayArea.Concat(commands).ToArray();
        }

        // "wait 0.25" and "show", times over.
        private static string[] Watch(int times)
        {
            return Enumerable.Repeat(new[] { "wait 0.25", "show" }, times).SelectMany(c => c).ToArray();
        }

        private static List<(int X, int Y)> Enemies(string show)
        {
            return Regex.Matches(show, @"Enemies/Enemy\(Clone\) \((-?\d+), (-?\d+)\)")
                        .Select(m => (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value))).ToList();
        }

        // Some row of n enemies (40 wide) spread evenly across the 640 wide play area, above it.
        private static bool HasARow(List<(int X, int Y)> enemies)
        {
            return Enumerable.Range(3, 7).Any(n => Enumerable.Range(1, n).All(i =>
                enemies.Any(e => e.Y > 480 && Math.Abs(e.X - (((640f - 40 * n) / (n + 1) + 40) * i - 20)) <= 1)));
        }

        [Fact]
        public void EnemiesFallInRowsFromAboveAndFreezeWhileThePauseScreenIsCurrent()
        {
            var shows = PowerUpTests.Shows(Game.Run(Play("show", "press Cancel", "wait 3", "press Cancel", "wait 1.1", "show", "wait 1", "show")));
            Assert.Contains("Pause PreviousScreen=PlayArea", shows[1]);
            var before = Enemies(shows[1]);
            var after = Enemies(shows[2]);
            var later = Enemies(shows[3]);
            Assert.True(HasARow(before) || HasARow(after), shows[1]);
            // Those in the play area after the pause were there before it, a few frames' fall away.
            Assert.All(after.Where(e => e.Y < 480), e => Assert.Contains(before, b => Math.Abs(b.X - e.X) <= 3 && Math.Abs(b.Y - e.Y) < 60));
            Assert.Contains(after, e => e.Y < 480 && !later.Contains(e));
            // Out of the region (300 below the landing points) they go back to their pool.
            Assert.All(before.Concat(after).Concat(later), e => Assert.True(e.Y > -360));
        }

        // How many shows apart the rows came until the game ended: a row rests above the play area for
        // 0.5 s, so it is first seen at rest in two shows in turn.
        private static IEnumerable<int> RowGaps(string output)
        {
            var shows = PowerUpTests.Shows(output.Split("event OnGameOver")[0]).Skip(1).Select(Enemies).ToArray();
            var rows = Enumerable.Range(2, Math.Max(0, shows.Length - 2)).Where(i => HasARow(shows[i].Intersect(shows[i - 1]).ToList())
                                                                                   && !HasARow(shows[i - 1].Intersect(shows[i - 2]).ToList())).ToArray();
            return rows.Zip(rows.Skip(1), (a, b) => b - a);
        }

        [Fact]
        public void RowsComeASpawnDelayApartWithTheInitialDelayBeforeTheFirstOnly()
        {
            // The scene's delays are 1.4-1.5 s (7 shows are 1.75 s); the 1 s initial delay came on top before every row.
            var output = Game.RunUntil(o => RowGaps(o).Any(g => g <= 7), Play(Watch(16)));
            Assert.Contains(RowGaps(output), g => g <= 7);
        }

        // The fall in 0.2 s just before a pause and just after the resume of each enemy followed through four shows.
        private static List<(int Before, int After)> Falls(string output)
        {
            var s = PowerUpTests.Shows(output).Where(p => p.StartsWith("PlayArea ")).Select(Enemies).ToArray();
            (int X, int Y)? Next((int X, int Y)? e, int i, int most)
            {
                var n = s[i].Where(o => e != null && o.X == e.Value.X && e.Value.Y - o.Y >= 0 && e.Value.Y - o.Y < most).ToList();
                return n.Count == 1 ? n[0] : null;
            }
            var falls = new List<(int, int)>();
            foreach (var e in s[0].Where(e => e.Y < 470))
            {
                var e1 = Next(e, 1, 150);
                var e2 = Next(e1, 2, 80);
                var e3 = Next(e2, 3, 150);
                if (e3 != null) falls.Add((e.Y - e1.Value.Y, e2.Value.Y - e3.Value.Y));
            }
            return falls;
        }

        [Fact]
        public void AfterAPauseEnemiesFallOnAtTheSpeedTheyHad()
        {
            var output = Game.RunUntil(o => Game.Unhurt(o) && Falls(o).Any(f => f.Before >= 60),
                                       Play("wait 1", "show", "wait 0.2", "show", "press Cancel", "wait 0.5", "press Cancel", "wait 1.1", "show", "wait 0.2", "show"));
            // 300 px/s or more before the pause (the fall is clamped to 350 px/s), still 250 or more after it.
            Assert.All(Falls(output).Where(f => f.Before >= 60), f => Assert.True(f.After >= 50, f.ToString()));
        }

        [Fact]
        public void AnEnemyTouchingThePlayerCostsAnHpAndTheBackgroundFollows()
        {
            // After the ultimate dye: 5 HP, a white background.
            var shows = PowerUpTests.Shows(PowerUpTests.Collect("UltimateDye"));
            var hit = Array.FindIndex(shows, s => s.Contains("event OnPlayerHitByEnemy\n"));
            Assert.True(hit > 1, "never hit");
            Assert.Contains("sprite Background rgba(255,255,255,255)", shows[hit]);
            var text = shows[hit - 1] + "\nscreen " + shows[hit];
            var touch = text.LastIndexOf("event OnEnemyHitPlayer Harmless=False\n", text.LastIndexOf("event OnPlayerHitByEnemy\n", StringComparison.Ordinal), StringComparison.Ordinal);
            Assert.StartsWith("event OnEnemyHitPlayer Harmless=False\n[MasterAudio] PlaySoundAndForget OnPlayerHitByEnemy\n", text.Substring(Math.Max(touch, 0)));
            var hits = Regex.Matches(shows[hit], "event OnPlayerHitByEnemy\n").Count;
            Assert.Contains("sprite Background " + new[] { "rgba(76,178,76,255)", "rgba(204,153,51,255)" }[hits - 1], shows[hit + 1]);
            // The enemy that touched the player shows its hit face by it.
            var player = PowerUpTests.X(shows[hit + 1], "PlayerYellow/PlayerYellow");
            Assert.Contains(Regex.Matches(shows[hit + 1], @"/Hit \((-?\d+), (-?\d+)\)"),
                            m => Math.Abs(int.Parse(m.Groups[1].Value) - player) < 80 && int.Parse(m.Groups[2].Value) < 140);
        }

        [Fact]
        public void AtNoHpTheGameIsOverAndThePauseScreenOpensInGameOverMode()
        {
            var directory = Directory.CreateTempSubdirectory("game").FullName;
            var output = Game.RunIn(directory, Play(Watch(48)));
            var over = output.Substring(output.IndexOf("event OnGameOver\n", StringComparison.Ordinal));
            Assert.Contains("[MasterAudio] FadeOutAllOfSound RainbowRush 1", over);
            var shows = PowerUpTests.Shows(over);
            Assert.Contains("sprite PlayerYellow_DeadFace_100p", shows[1]);
            var time = Regex.Match(shows[1], "TotalTime \\(.*\\) text \"(\\d\\d):(\\d\\d):(\\d\\d)\"").Groups;
            var seconds = int.Parse(time[1].Value) * 3600 + int.Parse(time[2].Value) * 60 + int.Parse(time[3].Value);
            Assert.Contains("event OnScreenChange CurrentScreen=Pause PreviousScreen=PlayArea", over);
            Assert.Contains("PauseMenu/GameOverText (1320, 440) text \"Game over\"", shows.Last());
            var prefs = File.ReadAllText(Path.Combine(directory, "PlayerPrefs.txt"));
            Assert.Contains("TotalTime=" + seconds + "\n", prefs);
            Assert.Contains("TotalPoints=0\n", prefs);
        }

        [Fact]
        public void TheFaceFollowsTheMoodAtEachSize()
        {
            var shows = PowerUpTests.Shows(Game.Run(Play("show", "down Shrink", "wait 0.3", "show", "up Shrink", "wait 0.3", "press Bomb", "show")));
            Assert.Contains("PlayerYellow/Sad/Full (320, 58) sprite PlayerYellow_SadFace_100p", shows[1]);
            Assert.Contains("PlayerYellow/Sad/Half (320, 58) sprite PlayerYellow_SadFace_50p", shows[2]);
            Assert.Contains("PlayerYellow/Boost/Full (320, 58) sprite PlayerYellow_BoostFace_100p", shows[3]);
        }

        [Fact]
        public void RetryAfterGameOverClearsTheDeadFace()
        {
            var output = Game.Run(Play("wait 12", "press Cancel", "wait 1.5", "show"));
            Assert.Contains("event OnGameOver", output);
            Assert.Contains("event OnRetry", output);
            var show = PowerUpTests.Shows(output).Last();
            Assert.Contains("PlayerYellow/Sad/Full (320, 58) sprite PlayerYellow_SadFace_100p", show);
            Assert.DoesNotContain("DeadFace", show);
        }
    }
}
