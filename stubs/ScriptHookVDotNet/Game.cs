// Stand-in for the game's scripting API (not the real library): the game's state, scripts and
// their ini settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using GTA.StandIn;

namespace GTA
{
    public static class Game
    {
        public static Player Player
        {
            get { return GameWorld.Player; }
        }

        public static float TimeScale
        {
            get { return GameWorld.TimeScale; }
            set { GameWorld.TimeScale = System.Math.Max(0f, System.Math.Min(1f, value)); }
        }

        public static float FPS
        {
            get { return 1000f / GameWorld.FrameTimeMs; }
        }

        public static bool Nightvision
        {
            get { return GameWorld.Nightvision; }
            set { GameWorld.Nightvision = value; }
        }

        /// <summary>
        /// The input group is ignored here, and the control is read from GTA.StandIn.Input alone.
        /// The library instead passes the group to the game's control native. The same holds for
        /// the two checks below and for DisableControl.
        /// </summary>
        public static bool IsControlPressed(int inputGroup, Control control)
        {
            return Input.IsPressed(control);
        }

        public static bool IsControlJustPressed(int inputGroup, Control control)
        {
            return Input.IsJustPressed(control);
        }

        public static bool IsControlJustReleased(int inputGroup, Control control)
        {
            return Input.IsJustReleased(control);
        }

        /// <summary>For the rest of this frame the control reads as not pressed.</summary>
        public static void DisableControl(int inputGroup, Control control)
        {
            Input.Disable(control);
        }
    }

    /// <summary>
    /// A script the host creates and ticks. The host raises the events through
    /// GTA.StandIn.ScriptEvents.
    /// </summary>
    public abstract class Script
    {
        public event EventHandler Tick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        /// <summary>Lets game time pass (without sleeping).</summary>
        public static void Wait(int ms)
        {
            // The library's Wait suspends the script so the game and other scripts run on, and
            // Wait(0) still gives up one frame. Here nothing yields and no ticks pass, and a zero
            // or negative time leaves GameTime unchanged.
            if (ms > 0)
            {
                GameWorld.GameTime += ms;
            }
        }

        internal void RaiseTick()
        {
            EventHandler handler = Tick;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        internal void RaiseKeyDown(KeyEventArgs e)
        {
            KeyEventHandler handler = KeyDown;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void RaiseKeyUp(KeyEventArgs e)
        {
            KeyEventHandler handler = KeyUp;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    /// <summary>
    /// Settings read from an ini file: [Section] lines, then key=value lines; ';' and '#' start
    /// comments. A missing file or key gives the default.
    /// </summary>
    public sealed class ScriptSettings
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        ScriptSettings()
        {
        }

        /// <summary>Reads the file; a path written with backslashes is read as a Windows path.</summary>
        public static ScriptSettings Load(string filename)
        {
            ScriptSettings settings = new ScriptSettings();
            string path = filename.Replace('\\', '/');
            if (!File.Exists(path))
            {
                return settings;
            }
            string section = "";
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";", StringComparison.Ordinal) || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    settings.values[section + "]" + line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            return settings;
        }

        public T GetValue<T>(string section, string name, T defaultValue)
        {
            string text;
            if (!values.TryGetValue(section + "]" + name, out text) || text.Length == 0)
            {
                return defaultValue;
            }
            try
            {
                Type type = typeof(T);
                if (type.IsEnum)
                {
                    return (T)Enum.Parse(type, text, true);
                }
                if (type == typeof(bool))
                {
                    return (T)(object)bool.Parse(text);
                }
                return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is OverflowException || ex is InvalidCastException)
            {
                return defaultValue;
            }
        }
    }
}
