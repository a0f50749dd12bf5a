using GTA;

namespace Zalnovel
{
    /// <summary>
    /// Color struct, to hold an RGB value, along with the overlap to draw a desaturated color palate for each theme
    /// </summary>
    public struct RGBColor
    {
        public int r;
        public int g;
        public int b;
        /// <summary>
        /// The fields are assigned by name, so their order here does not matter.
        /// </summary>
        public RGBColor(
            int r, int g, int b)
        {
            this.r = r;
            this.b = b;
            this.g = g;
        }


        /// <summary>
        /// Returns colors that work well with the effect of desaturation and greyscale
        /// </summary>
        public static System.Drawing.Color GetColorValueFromRGB(int a, RGB rgb)
        {
            switch (rgb)
            {
                case RGB.Green: return System.Drawing.Color.FromArgb(a, 150, 255, 150);
                case RGB.Red: return System.Drawing.Color.FromArgb(a, 255, 100, 100);
                case RGB.Yellow: return System.Drawing.Color.FromArgb(a, 245, 220, 177);
                case RGB.Blue: return System.Drawing.Color.FromArgb(a, 177, 177, 245);
                default: return System.Drawing.Color.FromArgb(a, Core.PrimaryColor);
            }
        }
    }
}
