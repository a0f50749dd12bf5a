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
            // Float division keeps the fraction: for example, 150 gives 1.5.
            return (start/100f);
        }
        /// <summary>
        /// Granted we aren't going to base things off
        /// arbitrary screen resolutions, but how hard would it be?
        /// </summary>
        /// <returns></returns>
        public static Point GetCursorPoint()
        {
            // The point is translated from the real screen's size to the 1280x720 UI canvas.
            Size screenSize = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size;
            Size canvasSize = new Size(1280, 720);
            Point newPoint = Translate(new Point(100, 100), screenSize, canvasSize);

            return new Point((int)Math.Round( GetConverted(newPoint.X)), (int)Math.Round( GetConverted(newPoint.Y)));
        }
    }
}
