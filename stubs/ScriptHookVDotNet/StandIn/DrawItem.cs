// Stand-in for the game's scripting API (not the real library): one thing drawn in a frame.
using System.Drawing;
using System.Globalization;

namespace GTA.StandIn
{
    public enum DrawKind
    {
        Text,
        Rectangle,
        Texture,
    }

    /// <summary>
    /// A text, rectangle or texture drawn this frame, at its screen position (container offsets
    /// already added) on the 1280x720 UI canvas.
    /// </summary>
    public sealed class DrawItem
    {
        public DrawKind Kind { get; internal set; }
        public Point Position { get; internal set; }
        public Size Size { get; internal set; }
        public Color Color { get; internal set; }
        public string Text { get; internal set; }
        public float Scale { get; internal set; }
        public Font Font { get; internal set; }
        public bool Centered { get; internal set; }
        public string Path { get; internal set; }

        public override string ToString()
        {
            string where = "(" + Position.X + ", " + Position.Y + ")";
            string colour = "argb(" + Color.A + "," + Color.R + "," + Color.G + "," + Color.B + ")";
            switch (Kind)
            {
                case DrawKind.Text:
                    return "text " + where + " " + colour + " scale " + Scale.ToString("0.##", CultureInfo.InvariantCulture)
                        + (Centered ? " centered" : "") + ": " + Text;
                case DrawKind.Rectangle:
                    return "rect " + where + " " + Size.Width + "x" + Size.Height + " " + colour;
                default:
                    return "texture " + where + " " + Size.Width + "x" + Size.Height + ": " + Path;
            }
        }
    }
}
