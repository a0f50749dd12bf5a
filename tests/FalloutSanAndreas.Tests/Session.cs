using System;
using System.Diagnostics;
using System.IO;

namespace FalloutSanAndreas.Tests
{
    /// <summary>
    /// Plays the mod in the host (game/GameHost.exe under mono), as a person would by typed
    /// commands, and gives back everything the host printed.
    /// </summary>
    public static class Session
    {
        public static string GameFolder
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "game")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                }
                return Path.Combine(dir, "game");
            }
        }

        public static string Run(params string[] commands)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "GameHost.exe")
            {
                WorkingDirectory = GameFolder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process host = Process.Start(start))
            {
                var error = host.StandardError.ReadToEndAsync();
                foreach (string command in commands)
                {
                    host.StandardInput.WriteLine(command);
                }
                host.StandardInput.Close();
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                return output + error.Result;
            }
        }
    }
}
