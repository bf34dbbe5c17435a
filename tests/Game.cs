using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    // Runs the start program in a process of its own (the game keeps static state), in a fresh
    // working directory (its PlayerPrefs file), feeding it commands and returning what it printed.
    public static class Game
    {
        // Boot (~4 s), Play, the first colour offered (Yellow), and on into the play area.
        public static readonly string[] ToPlayArea = { "wait 4", "press Action", "wait 1.5", "press Action", "wait 2" };

        public static string Run(params string[] commands)
        {
            return RunIn(Directory.CreateTempSubdirectory("game").FullName, commands);
        }

        // The game is seeded, so a run repeats itself, but where the enemies fall shifts with any
        // change in the game's use of Random. A run that needs the player to live (it has 1 HP)
        // starts after a few lead-in waits in turn and keeps the first whose output passes.
        public static string RunUntil(Func<string, bool> passes, params string[] commands)
        {
            for (var lead = 0; lead < 12; lead++)
            {
                var output = Run(new[] { "wait " + lead * 0.25 }.Concat(commands).ToArray());
                if (passes(output)) return output;
            }
            Assert.Fail("no lead-in gave a passing run of: " + string.Join(", ", commands));
            return null;
        }

        public static bool Unhurt(string output) { return !output.Contains("event OnPlayerHitByEnemy"); }

        public static string RunIn(string directory, params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "start.dll"))
            {
                WorkingDirectory = directory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                process.StandardInput.Write(string.Join("\n", commands) + "\n");
                process.StandardInput.Close();
                if (!process.WaitForExit(300000)) process.Kill();
                return output.Result;
            }
        }
    }
}
