using System.Drawing;

using GTA;
using GTA.Math;

namespace Zalnovel
{
    #region UI_Structs
    public static class PointLoc
    {
        /// <summary> Returns point in center of screen.</summary>
        public static Point CenterScreen(Size size) => new Point(UI.WIDTH / 2 - size.Width / 2, UI.HEIGHT / 2 - size.Height / 2);
    }
    #endregion
}
