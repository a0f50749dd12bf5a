// Stand-in for the game's script host (not the real one): loads the script assemblies in scripts/
// as the game would, runs their Tick, KeyDown and KeyUp, and lets a person play by typed commands.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.StandIn;
using Control = GTA.Control;

namespace GameHost
{
    public static class Program
    {
        static readonly List<Script> scripts = new List<Script>();
        static bool loaded;

        /// <summary>
        /// The game's script host takes no typed commands and runs frames on its own. Here each
        /// line of standard input is one command, and frames pass only on tick, key, hold, click,
        /// control or wheel, never on a clock.
        /// </summary>
        public static int Main(string[] args)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                if (line == "quit")
                {
                    break;
                }
                try
                {
                    Execute(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            return 0;
        }

        static void Execute(string[] words)
        {
            switch (words[0])
            {
                case "key":
                    Press(words[1], 1);
                    break;
                case "hold":
                    Press(words[1], words.Length > 2 ? int.Parse(words[2]) : 10);
                    break;
                case "down":
                    Hold(words[1], true);
                    break;
                case "up":
                    Hold(words[1], false);
                    break;
                case "control":
                    PressControls(ParseControls(words[1]), 1);
                    break;
                case "pad":
                    Input.UsingPad = true;
                    break;
                case "keyboard":
                    Input.UsingPad = false;
                    break;
                case "mouse":
                    Cursor.Position = new Point(int.Parse(words[1]), int.Parse(words[2]));
                    break;
                case "click":
                    Press("LButton", 1);
                    break;
                case "rclick":
                    Press("RButton", 1);
                    break;
                case "wheel":
                    PressControls(Input.WheelBindings[words[1]], 1);
                    break;
                case "tick":
                    int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
                    for (int i = 0; i < frames; i++)
                    {
                        Frame();
                    }
                    break;
                case "screen":
                    foreach (DrawItem item in GameWorld.DrawList)
                    {
                        Console.WriteLine("  " + item);
                    }
                    break;
                case "world":
                    foreach (Entity entity in GameWorld.Entities)
                    {
                        Console.WriteLine("  " + GameWorld.Describe(entity));
                    }
                    foreach (Blip blip in GameWorld.Blips)
                    {
                        Console.WriteLine("  " + GameWorld.Describe(blip));
                    }
                    if (GameWorld.RenderingCamera != null)
                    {
                        Console.WriteLine("  rendering " + GameWorld.Describe(GameWorld.RenderingCamera));
                    }
                    Console.WriteLine("  time scale " + GameWorld.TimeScale.ToString(CultureInfo.InvariantCulture)
                        + ", wanted level " + GameWorld.Player.WantedLevel + ", money " + GameWorld.Player.Money
                        + ", can control " + GameWorld.Player.CanControlCharacter);
                    break;
                case "player":
                    GameWorld.SetPlayerPosition(ParseVector(words, 1), float.Parse(words[4], CultureInfo.InvariantCulture));
                    break;
                case "ped":
                    GameWorld.CreatePed(GameWorld.ParseModel(words[1]), ParseVector(words, 2), 0f, words.Length > 5 && words[5] == "dead");
                    break;
                case "prop":
                    GameWorld.CreateProp(GameWorld.ParseModel(words[1]), ParseVector(words, 2));
                    break;
                case "vehicle":
                    GameWorld.CreateVehicle(GameWorld.ParseModel(words[1]), ParseVector(words, 2));
                    break;
                case "waypoint":
                    GameWorld.SetWaypoint(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                default:
                    Console.WriteLine("error: unknown command " + words[0]);
                    break;
            }
        }

        /// <summary>
        /// A key or pad button pressed for one frame (repeats more than 1: held that many frames,
        /// with a KeyDown each frame, as a held key repeats), then released for one frame.
        /// </summary>
        static void Press(string name, int repeats)
        {
            Keys key;
            if (!TryParseKey(name, out key))
            {
                PressControls(ParseControls(name), repeats);
                return;
            }
            for (int i = 0; i < repeats; i++)
            {
                Down(key, i == 0);
                Frame();
            }
            Up(key);
            Frame();
        }

        /// <summary>Controls held for that many frames, then released for one frame.</summary>
        static void PressControls(IEnumerable<Control> controls, int frames)
        {
            foreach (Control control in controls)
            {
                Input.Press(control);
            }
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
            foreach (Control control in controls)
            {
                Input.Release(control);
            }
            Frame();
        }

        /// <summary>Puts a key, pad button or control down or up, with no frame between.</summary>
        static void Hold(string name, bool down)
        {
            Keys key;
            if (TryParseKey(name, out key))
            {
                if (down)
                {
                    Down(key, true);
                }
                else
                {
                    Up(key);
                }
                return;
            }
            foreach (Control control in ParseControls(name))
            {
                if (down)
                {
                    Input.Press(control);
                }
                else
                {
                    Input.Release(control);
                }
            }
        }

        static void Down(Keys key, bool first)
        {
            if (first)
            {
                Input.KeyDown(key & Keys.KeyCode);
            }
            if (loaded && (key & Keys.KeyCode) != Keys.LButton && (key & Keys.KeyCode) != Keys.RButton)
            {
                RaiseAll(s => ScriptEvents.RaiseKeyDown(s, new KeyEventArgs(key)));
            }
        }

        static void Up(Keys key)
        {
            Input.KeyUp(key & Keys.KeyCode);
            if (loaded && (key & Keys.KeyCode) != Keys.LButton && (key & Keys.KeyCode) != Keys.RButton)
            {
                RaiseAll(s => ScriptEvents.RaiseKeyUp(s, new KeyEventArgs(key)));
            }
        }

        /// <summary>One frame: the world moves on, then every running script ticks.</summary>
        static void Frame()
        {
            Load();
            GameWorld.AdvanceFrame();
            RaiseAll(s => ScriptEvents.RaiseTick(s));
        }

        /// <summary>
        /// Creates every public, non-abstract Script with a parameterless constructor in the
        /// assemblies of scripts/, once, before the first frame.
        /// </summary>
        static void Load()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;
            string folder = Path.Combine(Environment.CurrentDirectory, "scripts");
            // Only compiled .dll assemblies are loaded here, while the game's script host also
            // compiles .cs and .vb script files placed in its scripts folder.
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (Exception e)
                {
                    Console.WriteLine("could not load " + Path.GetFileName(file) + ": " + e);
                    continue;
                }
                foreach (Type type in types.Where(t => t.IsPublic && !t.IsAbstract && typeof(Script).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null))
                {
                    try
                    {
                        scripts.Add((Script)Activator.CreateInstance(type));
                        Console.WriteLine("started script " + type.FullName);
                    }
                    catch (TargetInvocationException e)
                    {
                        Console.WriteLine("script " + type.FullName + " failed to start: " + e.InnerException);
                    }
                }
            }
        }

        /// <summary>An exception out of a script stops that script, with its stack printed.</summary>
        static void RaiseAll(Action<Script> raise)
        {
            foreach (Script script in scripts.ToList())
            {
                try
                {
                    raise(script);
                }
                catch (Exception e)
                {
                    Console.WriteLine("script " + script.GetType().FullName + " stopped: " + e);
                    scripts.Remove(script);
                }
            }
        }

        static bool TryParseKey(string text, out Keys key)
        {
            key = Keys.None;
            Keys modifiers = Keys.None;
            string[] parts = text.Split('+');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                modifiers |= (Keys)Enum.Parse(typeof(Keys), parts[i], true);
            }
            string name = parts[parts.Length - 1];
            switch (name)
            {
                case "[": key = Keys.OemOpenBrackets; break;
                case "]": key = Keys.OemCloseBrackets; break;
                case "LAlt": case "Alt": key = Keys.LMenu; break;
                case "LCtrl": case "Ctrl": key = Keys.LControlKey; break;
                case "Enter": key = Keys.Return; break;
                default:
                    if (name.Length == 1 && char.IsDigit(name[0]))
                    {
                        key = Keys.D0 + (name[0] - '0');
                    }
                    else if (!Enum.TryParse(name, true, out key))
                    {
                        return false;
                    }
                    break;
            }
            key |= modifiers;
            return true;
        }

        static IEnumerable<Control> ParseControls(string name)
        {
            Control[] controls;
            if (Input.PadBindings.TryGetValue(name, out controls))
            {
                return controls;
            }
            return new[] { (Control)Enum.Parse(typeof(Control), name, true) };
        }

        static Vector3 ParseVector(string[] words, int start)
        {
            return new Vector3(float.Parse(words[start], CultureInfo.InvariantCulture),
                float.Parse(words[start + 1], CultureInfo.InvariantCulture),
                float.Parse(words[start + 2], CultureInfo.InvariantCulture));
        }
    }
}
