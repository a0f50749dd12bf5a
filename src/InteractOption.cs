/*
 * Describes one interaction prompt: a label, a PC key and an Xbox button, with a colour and
 * modifiers for how each is shown. XBoxHelpers picks a text colour for an Xbox button, and
 * LabelModifier lists how a prompt is triggered.
 */
using GTA;
using System.Windows.Forms;

namespace Zalnovel
{
    public struct InteractOption
    {
        public string Label;
        public StringColor PcColor;
        public Keys Key;
        public XBoxButton Button;
        public LabelModifier PcModifier;
        public LabelModifier XboxModifier;
    }

    public static class XBoxHelpers
    {
        public static StringColor GetStringColor(XBoxButton button)
        {
            // A is green, B red, Y yellow and X blue; any other button falls to the default case
            // and gets white.
            switch (button)
            {
                default:
                    return StringColor.White;
                case XBoxButton.A:
                    return StringColor.Green;
                case XBoxButton.B:
                    return StringColor.Red;
                case XBoxButton.Y:
                    return StringColor.Yellow;
                case XBoxButton.X:
                    return StringColor.Blue;
            }
        }
    }

    public enum LabelModifier
    {
        None,
        Hold,
        Tap,
        Press,
        Release
    }
}
