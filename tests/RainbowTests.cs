using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // Rainbow time with its points and multiplier, the run and total time counters, and the decor.
    public class RainbowTests
    {
        private static string[] Then(params string[] commands) { return Game.ToPlayArea.Concat(commands).ToArray(); }

        private static string Text(string show, string name)
        {
            return Regex.Match(show, "/" + name + @" \(\d+, \d+\) text ""([^""]*)""").Groups[1].Value;
        }

        private static float Y(string show, string name)
        {
            return float.Parse(Regex.Match(show, name + @" \(-?\d+, (-?\d+)\)").Groups[1].Value);
        }

        [Fact]
        public void RainbowCountsPointsByTheMultiplierUntilAHitThenSinks()
        {
            // Bombs every 2.5 s keep the player alive until the rainbow (~16 s into play); a hit ends it.
            // The rainbow comes before the first show, unhurt, and a hit between the two shows.
            var output = Game.RunUntil(o => o.Split("screen PlayArea") is var p && p.Length == 3 && p[0].Contains("OnRainbowTimeBegin")
                                            && Game.Unhurt(p[0]) && !Game.Unhurt(p[1]),
                                       Then("wait 0.4", "press Bomb", "wait 2.45", "press Bomb", "wait 2.45", "press Bomb", "wait 2.45",
                                            "press Bomb", "wait 2.45", "press Bomb", "wait 2.45", "wait 4.5", "show", "wait 2.5", "show"));
            var parts = output.Split("screen PlayArea");
            Assert.Equal(3, parts.Length);
            Assert.Contains("event OnRainbowTimeBegin\n[MasterAudio] PlaySoundAndForget RainbowAppears", parts[0].Replace("\r", ""));
            Assert.Contains("[MasterAudio] PlaySoundAndForget PointsCounterNoise", parts[0]);

            var during = parts[1];
            var points = int.Parse(Text(during, "PointsText"));
            Assert.True(points > 0);
            Assert.Equal("2", Text(during, "MultiplierText"));
            Assert.Equal(points.ToString("000000000"), Text(during, "TotalPointsText"));
            Assert.True(Y(during, "Rainbow") > -100);

            Assert.Matches(@"event OnPlayerHitByEnemy\n(.*\n){0,2}event OnRainbowTimeEnd", parts[1].Replace("\r", ""));
            var after = parts[2];
            Assert.Equal("0", Text(after, "PointsText"));
            Assert.Equal("1", Text(after, "MultiplierText"));
            Assert.True(int.Parse(Text(after, "TotalPointsText")) >= points);
            Assert.Equal(-100, Y(after, "Rainbow"));
        }

        [Fact]
        public void TimeCountersPauseWithThePlayAreaAndTheTotalIsKept()
        {
            var directory = Directory.CreateTempSubdirectory("game").FullName;
            // A save from before the single-time fixes: its total is reset once, on the first run.
            File.WriteAllText(Path.Combine(directory, "PlayerPrefs.txt"), "TotalTime=500\n");
            // Paused 3 s from the play area, then resumed: neither counter moves meanwhile.
            var first = Game.RunIn(directory, Then("wait 1.5", "show", "press Cancel", "wait 3", "press Action", "wait 1.2", "show"))
                            .Split("screen PlayArea");
            Assert.Equal(3, first.Length);
            Assert.Equal("00:02", Text(first[1], "CurrentTime"));
            Assert.Equal("00:00:03", Text(first[1], "TotalTime"));
            Assert.Equal("00:02", Text(first[2], "CurrentTime"));
            Assert.Equal("00:00:03", Text(first[2], "TotalTime"));

            // The next run starts its own time and counts on from the saved total.
            var second = Game.RunIn(directory, Then("show")).Split("screen PlayArea");
            Assert.Equal("00:01", Text(second[1], "CurrentTime"));
            Assert.Equal("00:00:04", Text(second[1], "TotalTime"));
        }

        [Fact]
        public void CloudsDriftAndChangeColourAndTheMoonTurns()
        {
            // On their second trip (the first keeps the cloud's colour), a lead-in to a run in which one fades.
            var parts = Game.Run(new[] { "wait 0.25" }.Concat(Then("wait 2.25", "show", "wait 0.3", "show")).ToArray()).Split("screen PlayArea");
            var cloud = new Regex(@"Clouds/NormalCloud\(Clone\) \((-?\d+), -?\d+\) sprite \S+ (rgba\([\d,]+\))");
            var before = cloud.Matches(parts[1]).Select(m => m.Groups).ToArray();
            var after = cloud.Matches(parts[2]).Select(m => m.Groups).ToArray();
            Assert.Equal(5, before.Length);
            Assert.Equal(5, after.Length);
            Assert.All(before.Zip(after), p => Assert.True(int.Parse(p.Second[1].Value) > int.Parse(p.First[1].Value)));
            Assert.Contains(after, g => g[2].Value != "rgba(255,255,255,255)");

            var moon = new Regex(@"NormalMoon \(540, 400\) sprite NormalMoon \S+ scale \(1, 1\) angle (-?[\d.]+)");
            Assert.NotEqual(moon.Match(parts[1]).Groups[1].Value, moon.Match(parts[2]).Groups[1].Value);
            Assert.True(moon.Match(parts[2]).Success);
        }

        [Fact]
        public void CloudsSetOutFromTheirStartPointsAsThePlayAreaComes()
        {
            // The play area is current from 6.65 s: each cloud's first trip begins at once, from x -100 to -50.
            var parts = Game.Run("wait 4", "press Action", "wait 1.5", "press Action", "wait 1.05", "show", "wait 0.3", "show").Split("screen PlayArea");
            var x = parts.Skip(1).Select(p => Regex.Matches(p, @"Clouds/NormalCloud\(Clone\) \((-?\d+),").Select(m => int.Parse(m.Groups[1].Value)).ToArray()).ToArray();
            Assert.Equal(5, x[0].Length);
            Assert.All(x[0], v => Assert.InRange(v, -100, 0));
            Assert.All(x[0].Zip(x[1]), p => Assert.True(p.Second > p.First));
        }
    }
}
