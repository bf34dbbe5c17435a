using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    // Runs the start program in a process of its own (the game keeps static state), in a fresh
    // working directory (its PlayerPrefs file), feeding it commands and returning what it printed.
    public static class Game
    {
        public static string Run(params string[] commands)
        {
            return RunIn(Directory.CreateTempSubdirectory("game").FullName, commands);
        }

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
