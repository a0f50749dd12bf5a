// Stand-in for the game's scripting API (not the real library): the game's control state and
// its default key and pad bindings, shared by the host and tests.
using System.Collections.Generic;
using System.Windows.Forms;

namespace GTA.StandIn
{
    /// <summary>
    /// Control state. A control set between frames applies to the next frame: Press makes it held
    /// and "just pressed" for that frame, Release makes it "just released" for that frame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<Control> held = new HashSet<Control>();
        static readonly Dictionary<Control, int> justPressed = new Dictionary<Control, int>();
        static readonly Dictionary<Control, int> justReleased = new Dictionary<Control, int>();
        static readonly Dictionary<Control, int> disabled = new Dictionary<Control, int>();

        /// <summary>The game's default keyboard and mouse bindings.</summary>
        public static readonly IReadOnlyDictionary<Keys, Control[]> KeyBindings = new Dictionary<Keys, Control[]>
        {
            { Keys.Tab, new[] { Control.SelectWeapon } },
            { Keys.E, new[] { Control.FrontendRb } },
            { Keys.Q, new[] { Control.Cover } },
            { Keys.R, new[] { Control.Reload } },
            { Keys.H, new[] { Control.VehicleHeadlight } },
            { Keys.B, new[] { Control.SpecialAbilitySecondary } },
            { Keys.LMenu, new[] { Control.CharacterWheel } },
            { Keys.Menu, new[] { Control.CharacterWheel } },
            { Keys.Up, new[] { Control.Phone } },
            { Keys.Return, new[] { Control.SkipCutscene } },
            { Keys.OemCloseBrackets, new[] { Control.SniperZoomInSecondary } },
            { Keys.OemOpenBrackets, new[] { Control.SniperZoomOutSecondary } },
            { Keys.LButton, new[] { Control.Attack } },
            { Keys.RButton, new[] { Control.Aim } },
        };

        /// <summary>The mouse wheel: turning it up or down.</summary>
        public static readonly IReadOnlyDictionary<string, Control[]> WheelBindings = new Dictionary<string, Control[]>
        {
            { "up", new[] { Control.SniperZoomInSecondary, Control.SniperZoomInAlternate, Control.LookUp } },
            { "down", new[] { Control.SniperZoomOutSecondary, Control.LookDownOnly } },
        };

        /// <summary>The game's default pad bindings, by button name.</summary>
        public static readonly IReadOnlyDictionary<string, Control[]> PadBindings = new Dictionary<string, Control[]>
        {
            { "DPadLeft", new[] { Control.WeaponWheelPrev } },
            { "DPadRight", new[] { Control.VehicleHeadlight } },
            { "DPadUp", new[] { Control.Phone } },
            { "DPadDown", new[] { Control.CharacterWheel } },
            { "A", new[] { Control.SkipCutscene } },
            { "B", new[] { Control.Reload } },
            { "RB", new[] { Control.Cover } },
            { "L3", new[] { Control.SpecialAbility } },
            { "R3", new[] { Control.SpecialAbilitySecondary } },
            { "RT", new[] { Control.Attack } },
            { "LT", new[] { Control.Aim } },
        };

        /// <summary>Keys that toggle the player's sneaking (stealth movement), as in the game.</summary>
        public static readonly IReadOnlyCollection<Keys> SneakKeys = new[] { Keys.LControlKey, Keys.ControlKey };

        /// <summary>True when the game reports a pad as the input method; keyboard otherwise.</summary>
        public static bool UsingPad { get; set; }

        public static void Press(Control control)
        {
            int next = GameWorld.FrameCount + 1;
            if (held.Add(control))
            {
                justPressed[control] = next;
            }
        }

        public static void Release(Control control)
        {
            int next = GameWorld.FrameCount + 1;
            if (held.Remove(control))
            {
                justReleased[control] = next;
            }
        }

        /// <summary>Presses the controls bound to a key; a sneak key toggles the player's sneaking.</summary>
        public static void KeyDown(Keys key)
        {
            Control[] controls;
            if (KeyBindings.TryGetValue(key, out controls))
            {
                foreach (Control control in controls)
                {
                    Press(control);
                }
            }
            foreach (Keys sneak in SneakKeys)
            {
                if (sneak == key)
                {
                    Ped player = GameWorld.Player.Character;
                    player.Sneaking = !player.Sneaking;
                    break;
                }
            }
        }

        public static void KeyUp(Keys key)
        {
            Control[] controls;
            if (KeyBindings.TryGetValue(key, out controls))
            {
                foreach (Control control in controls)
                {
                    Release(control);
                }
            }
        }

        public static bool IsPressed(Control control)
        {
            return held.Contains(control) && !IsDisabled(control);
        }

        public static bool IsJustPressed(Control control)
        {
            int frame;
            return justPressed.TryGetValue(control, out frame) && frame == GameWorld.FrameCount && !IsDisabled(control);
        }

        public static bool IsJustReleased(Control control)
        {
            int frame;
            return justReleased.TryGetValue(control, out frame) && frame == GameWorld.FrameCount && !IsDisabled(control);
        }

        internal static void Disable(Control control)
        {
            disabled[control] = GameWorld.FrameCount;
        }

        static bool IsDisabled(Control control)
        {
            int frame;
            return disabled.TryGetValue(control, out frame) && frame == GameWorld.FrameCount;
        }

        internal static void Reset()
        {
            held.Clear();
            justPressed.Clear();
            justReleased.Clear();
            disabled.Clear();
        }
    }
}
