/*
 * Starts the game host as a child process under mono, writes each command as a line to its
 * standard input, closes the input and returns everything the host printed for the tests to
 * search. GameFolder locates the game directory by climbing up from the test assembly.
 * RunWithSettings copies that folder into a temp directory with a new name, edits fosa.ini there,
 * runs the host in the copy and then deletes it, so the shared folder's ini is never changed.
 * After cuts one command's block out of the captured text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace FalloutSanAndreas.Tests
{
    /// <summary>
    /// Plays the mod in the host (game/GameHost.exe under mono), as a person would by typed
    /// commands, and gives back everything the host printed.
    /// </summary>
    public static class Session
    {
        static string GameFolder
        {
            get
            {
                // The search starts at the folder holding the test assembly and climbs one parent
                // per step until a child named game exists.
                string dir = Path.GetDirectoryName(typeof(Session).Assembly.Location);
                while (!Directory.Exists(Path.Combine(dir, "game")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                }
                return Path.Combine(dir, "game");
            }
        }

        public static string Run(params string[] commands)
        {
            return RunIn(GameFolder, commands);
        }

        /// <summary>
        /// Runs in a copy of the game folder whose fosa.ini has the given "Section.key=value"
        /// settings changed.
        /// </summary>
        public static string RunWithSettings(string[] settings, params string[] commands)
        {
            // The N format gives 32 hex digits with no hyphens, so each run gets a folder name of
            // its own.
            string copy = Path.Combine(Path.GetTempPath(), "fosa-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(GameFolder, "*", SearchOption.AllDirectories))
            {
                // The path relative to GameFolder is kept, so the copy mirrors the whole tree.
                // Each target directory is created before a file is copied into it.
                string target = copy + file.Substring(GameFolder.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            string ini = Path.Combine(copy, "scripts", "fosa.ini");
            string text = File.ReadAllText(ini);
            foreach (string setting in settings)
            {
                // For example, 'HUD.showApArmorBar=false' gives section HUD, key showApArmorBar
                // and value false.
                Match m = Regex.Match(setting, @"^(\w+)\.(\w+)=(.*)$");
                string section = "[" + m.Groups[1].Value + "]";
                int start = text.IndexOf(section, StringComparison.Ordinal);
                // The key's line is searched for only from the section header onward, and
                // Multiline anchors it at a line start, so a key with the same name earlier in the
                // file is left alone.
                Match line = new Regex("^" + m.Groups[2].Value + "=.*$", RegexOptions.Multiline).Match(text, start);
                // Only that line is rebuilt as key=value, and the text before and after it stays
                // unchanged.
                text = text.Substring(0, line.Index) + m.Groups[2].Value + "=" + m.Groups[3].Value + text.Substring(line.Index + line.Length);
            }
            File.WriteAllText(ini, text);
            try
            {
                return RunIn(copy, commands);
            }
            finally
            {
                // The copy is deleted even if the run throws.
                Directory.Delete(copy, true);
            }
        }

        static string RunIn(string folder, string[] commands)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "GameHost.exe")
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process host = Process.Start(start))
            {
                // Standard error is read in the background while standard output is read to the
                // end, so a full error pipe cannot stall the host.
                var error = host.StandardError.ReadToEndAsync();
                foreach (string command in commands)
                {
                    host.StandardInput.WriteLine(command);
                }
                // Closing the input ends the command stream. ReadToEnd below returns only when the
                // host closes its output.
                host.StandardInput.Close();
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                // Error text is appended after all standard output, so its position does not
                // follow the command order.
                return output + error.Result;
            }
        }

        /// <summary>The lines a command printed, up to the next command.</summary>
        public static string After(string output, string command)
        {
            // The last use of the command is taken, and the newline keeps "tick" from matching
            // "tick 3". Callers that need an earlier block cut the output first.
            int start = output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal);
            Xunit.Assert.True(start >= 0, "no command " + command + " in:\n" + output);
            // Searching from start + 2 skips this block's own prompt. The returned block starts
            // with its command line.
            int end = output.IndexOf("\n> ", start + 2, StringComparison.Ordinal);
            return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
        }
    }
}
