// Stand-in for the game's scripting API (not the real library): on-screen drawing, notifications
// and subtitles. Everything drawn goes to the current frame's draw list (GTA.StandIn.GameWorld).
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GTA.Math;
using GTA.StandIn;

namespace GTA
{
    public static class UI
    {
        public const int WIDTH = GameWorld.ScreenWidth;
        public const int HEIGHT = GameWorld.ScreenHeight;

        public static void Notify(string message)
        {
            GameWorld.Record("notify: " + message);
        }

        public static void ShowSubtitle(string message)
        {
            ShowSubtitle(message, 2500);
        }

        public static void ShowSubtitle(string message, int duration)
        {
            GameWorld.Record("subtitle (" + duration + " ms): " + message);
        }

        /// <summary>
        /// Draws an image file this frame. A path written with backslashes is read as a Windows
        /// path; a missing file throws, as the game's host does.
        /// </summary>
        public static void DrawTexture(string filename, int index, int level, int time, Point pos, Size size)
        {
            string path = filename.Replace('\\', '/');
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Texture not found: " + filename, filename);
            }
            // The index, level and time arguments are ignored here, and the texture is listed for
            // this frame only. ScriptHookVDotNet, by contrast, keeps the texture on screen for
            // time milliseconds.
            GameWorld.drawList.Add(new DrawItem { Kind = DrawKind.Texture, Position = pos, Size = size, Path = path, Color = Color.White });
        }

        /// <summary>Where a world point shows on the 1280x720 canvas (off-screen points give -1, -1).</summary>
        public static Point WorldToScreen(Vector3 position)
        {
            float x;
            float y;
            if (!Geometry.WorldToScreen(position, out x, out y))
            {
                return new Point(-1, -1);
            }
            return new Point((int)(x * WIDTH), (int)(y * HEIGHT));
        }

        public static void HideHudComponentThisFrame(HudComponent component)
        {
            GameWorld.hiddenHud.Add(component);
        }
    }

    /// <summary>Something drawable; a container draws its items at its own position.</summary>
    public class UIElement
    {
        public virtual void Draw()
        {
            Draw(Size.Empty);
        }

        public virtual void Draw(Size offset)
        {
        }
    }

    public class UIText : UIElement
    {
        public UIText(string caption, Point position, float scale)
            : this(caption, position, scale, Color.White)
        {
        }

        public UIText(string caption, Point position, float scale, Color color)
            : this(caption, position, scale, color, Font.ChaletLondon, false)
        {
        }

        public UIText(string caption, Point position, float scale, Color color, Font font, bool centered)
        {
            Caption = caption;
            Position = position;
            Scale = scale;
            Color = color;
            Font = font;
            Centered = centered;
            Enabled = true;
        }

        public string Caption { get; set; }
        public Point Position { get; set; }
        public float Scale { get; set; }
        public Color Color { get; set; }
        public Font Font { get; set; }
        public bool Centered { get; set; }
        public bool Enabled { get; set; }

        public override void Draw(Size offset)
        {
            if (!Enabled)
            {
                return;
            }
            GameWorld.drawList.Add(new DrawItem
            {
                Kind = DrawKind.Text,
                Position = Position + offset,
                Text = Caption,
                Scale = Scale,
                Color = Color,
                Font = Font,
                Centered = Centered,
            });
        }
    }

    public class UIRectangle : UIElement
    {
        public UIRectangle()
            : this(Point.Empty, Size.Empty, Color.Transparent)
        {
        }

        public UIRectangle(Point position, Size size)
            : this(position, size, Color.Transparent)
        {
        }

        public UIRectangle(Point position, Size size, Color color)
        {
            Position = position;
            Size = size;
            Color = color;
            Enabled = true;
        }

        public Point Position { get; set; }
        public Size Size { get; set; }
        public Color Color { get; set; }
        public bool Enabled { get; set; }

        public override void Draw(Size offset)
        {
            if (!Enabled)
            {
                return;
            }
            GameWorld.drawList.Add(new DrawItem { Kind = DrawKind.Rectangle, Position = Position + offset, Size = Size, Color = Color });
        }
    }

    public class UIContainer : UIRectangle
    {
        public UIContainer()
        {
        }

        public UIContainer(Point position, Size size, Color color)
            : base(position, size, color)
        {
        }

        public List<UIElement> Items { get; } = new List<UIElement>();

        /// <summary>Its rectangle, then each item moved by the container's position.</summary>
        public override void Draw(Size offset)
        {
            if (!Enabled)
            {
                return;
            }
            base.Draw(offset);
            Size inner = offset + new Size(Position);
            foreach (UIElement item in Items)
            {
                item.Draw(inner);
            }
        }
    }
}
