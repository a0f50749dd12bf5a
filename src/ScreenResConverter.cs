using System;
using System.Drawing;
using System.Linq;

namespace Zalnovel
{
    public static class ScreenResConverter
    {
        /// <summary>
        /// Recalculates given point relative to new screen resolution.
        /// </summary>
        /// <param name="point">Point to convert</param>
        /// <param name="from">Original screen resolution (width x height)</param>
        /// <param name="to">Target screen resolution (width x height)</param>
        /// <returns>Converted point</returns>
        private static Point Translate(Point point, Size from, Size to)
        {
            return new Point(
                point.X * to.Width / from.Width,
                point.Y * to.Height / from.Height
                );
        }
        /// <summary>
        /// returns very tiny value
        /// </summary>
        /// <param name="start"></param>
        /// <returns></returns>
        private static float GetConverted(int start)
        {
            // This is integer division, so the fraction is dropped before the float conversion.
            // For example, 150 gives 1, not 1.5.
            return (start/100);
        }
        /// <summary>
        /// Granted we aren't going to base things off
        /// arbitrary screen resolutions, but how hard would it be?
        /// </summary>
        /// <returns></returns>
        public static Point GetCursorPoint()
        {
            // Translate is called with this empty size as the divisor, so this method throws
            // DivideByZeroException.
            Size _previousScreenSize = Size.Empty;
            Size _screenSize = new Size(1280, 720);
            Point newPoint = Translate(new Point(100, 100), _previousScreenSize, _screenSize);

            return new Point((int)Math.Round( GetConverted(newPoint.X), (int)Math.Round( GetConverted(newPoint.Y))));
        }
    }
}
