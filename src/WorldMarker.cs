using System.Drawing;
using GTA;
using GTA.Math;

namespace Zalnovel
{
    /// <summary>
    /// The map waypoint's mark on the compass strip, placed as EntityMarker places a ped's and
    /// hidden while no waypoint is set.
    /// </summary>
    public class WorldMarker : QuickUpdater
    {
        #region Private Fields

        private UIRectangle _marker = new UIRectangle(new Point(0, 18), new Size(5, 5), Shortcuts.GetColor(255, RGB.Yellow));

        #endregion

        #region Constructor

        public WorldMarker()
        {
            Core.Compass.RegisterWorldMarker(this);
        }

        #endregion

        #region Public Methods

        public UIElement GetMarker()
        {
            return _marker;
        }

        public void Dispose()
        {
            _marker.Enabled = false;
            Core.GlobalTick.OnGlobalTick -= GlobalTick;
        }

        #endregion

        #region Update Method

        protected override void Update(int tick)
        {
            // GetWaypoint gives Vector3.Zero when there is none.
            Vector3 waypoint = Shortcuts.GetWaypoint();
            int x = EntityMarker.GetStripX(waypoint);
            _marker.Position = new Point(x - 2, 18);
            _marker.Enabled = waypoint != Vector3.Zero && x >= 0 && x <= Core.Compass.Container.Size.Width;
        }

        #endregion
    }
}
