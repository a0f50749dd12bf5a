using System;
using System.Drawing;
using GTA;
using GTA.Math;

namespace Zalnovel
{
    /// <summary>
    /// A ped's mark on the compass strip. It registers itself with the compass when made and
    /// moves itself every tick; the compass draws it with its container.
    /// </summary>
    public class EntityMarker : QuickUpdater
    {
        #region Properties

        public bool Active { get { return _active; } }

        public bool AlwaysShow { get; set; }

        #endregion

        #region Private Fields

        private Ped _ped;
        private bool _active;
        private UIRectangle _marker = new UIRectangle(new Point(0, 18), new Size(5, 5), Core.PrimaryColor);

        #endregion

        #region Constructor

        public EntityMarker(Ped ped)
        {
            _ped = ped;
            Core.Compass.RegisterCompassMarker(this);
        }

        #endregion

        #region Public Methods

        public void SetActive(bool active)
        {
            _active = active;
        }

        /// <summary>
        /// Same colours as the relationship gives the ped's GUI; out of combat the mark is dimmed.
        /// </summary>
        public void SetColor(Relationship relationship, CombatModifier combat)
        {
            RGB color = RGB.Default;
            if (relationship == Relationship.Enemy) color = RGB.Red;
            else if (relationship == Relationship.Bodyguard) color = RGB.Green;
            else if (relationship == Relationship.Questgiver) color = RGB.Blue;
            _marker.Color = Shortcuts.GetColor(combat == CombatModifier.OutOfCombat ? 150 : 255, color);
        }

        public UIElement GetMarker()
        {
            return _marker;
        }

        /// <summary>
        /// Where a world point falls on the strip, one pixel a degree as the compass letters: the
        /// bearing from the player, as a heading (0 north, growing anticlockwise), against the
        /// player's heading, so straight ahead is the centre and west of a north-facing player
        /// is 90 pixels left of it.
        /// </summary>
        public static int GetStripX(Vector3 target)
        {
            Vector3 player = Game.Player.Character.Position;
            int bearing = (int)(Math.Atan2(player.X - target.X, target.Y - player.Y) * 180 / Math.PI);
            int offset = ((int)Game.Player.Character.Heading - bearing + 540) % 360 - 180;
            return Core.Compass.Container.Size.Width / 2 + offset;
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
            int x = GetStripX(_ped.Position);
            _marker.Position = new Point(x - 2, 18);
            _marker.Enabled = _active && x >= 0 && x <= Core.Compass.Container.Size.Width;
        }

        #endregion
    }
}
