/*
 * Draws a small black panel at the bottom centre of the screen, holding one text line built from a
 * flavour. The constructor builds the panel and its text once, and Update then refreshes the
 * caption, colours, position and size from a flavour and an alpha.
 */
using GTA;
using System.Drawing;

namespace Zalnovel
{
    ///<summary>
    /// View for radial-based displays. Feed data through the Update method.
    /// </summary>
    public class InteractDisplayView
    {
        protected UIContainer _container;
        public UIContainer Container
        {
            get { return _container; }
            set { return; }
        }
        protected Point _radialPoint = new Point(UI.WIDTH / 2 - UI.WIDTH / 10, 
            UI.HEIGHT / 2 - UI.HEIGHT / 10 + 200);
        protected SpawnPool sp = Core.Sp;
        protected FlavorComponent _flavoring = new FlavorComponent("constructed", "", RGB.Default, "");
        protected UIText _dynamicGuiText = new UIText("", new Point(75, 55), 0.3f, Color.Black, GTA.Font.ChaletLondon, true);

        private Point upperLeft = new Point(10, 10);
        private Point middleBottom = new Point(UI.WIDTH / 2, UI.HEIGHT - 175);
        
        public InteractDisplayView()
        {
            _container = new UIContainer(middleBottom, new Size(200, 200), Color.White);
            // The text sits at x = 200 / 2 - 25 = 75, y = 3 inside the 200-wide panel, and it is
            // added to the panel's items so that it is drawn with the panel.
            _dynamicGuiText = new UIText("Default Container", 
                new Point(_container.Size.Width / 2 - 25, 3), 0.3f, Color.Black, GTA.Font.ChaletLondon, true);
            _container.Items.Add(_dynamicGuiText);
        }

        /// <summary>
        /// Uses alpha for the panel and text colours, in the 0-255 range of
        /// Color.FromArgb.
        /// </summary>
        public void Update(FlavorComponent flavoring, int alpha, bool update)
        {
            if (flavoring != null)
            {
                _flavoring = flavoring;
            }

            // The caption changes only while the raycaster hits an entity or a prop; on page two
            // of the radial it is built with update set to false.
            if (Core.Raycaster.HitEntity != null || Core.Raycaster.HitProp != null)
            {
                if (!Core.RadialController.IsOnPageTwo)
                    _dynamicGuiText.Caption = FlavorStringBuilder.GetString(_flavoring, update);
                else 
                    _dynamicGuiText.Caption = FlavorStringBuilder.GetString(_flavoring, false);
            }

            _container.Color = Shortcuts.GetColor(alpha, _flavoring.GUIColor);
            // The panel ends up black at the given alpha, while the text takes the flavour's
            // colour.
            _container.Color = Color.FromArgb(alpha, 0, 0, 0);
            _dynamicGuiText.Color = Shortcuts.GetColor(alpha, _flavoring.GUIColor);
            // Centring uses the width from before this call's resize: 200 on the first call (x =
            // centre - 100) and 150 afterwards (x = centre - 75).
            _container.Position = new Point(middleBottom.X - _container.Size.Width / 2, middleBottom.Y);
            if (alpha > 100)
                alpha = 100;
            // The height is caption length + 25, because Length * 2 / 2 is just Length; a
            // 40-character caption gives a 150 x 65 panel.
            _container.Size = new Size(150, 
                _dynamicGuiText.Caption.Length * 2 / 2 + 25);
        }
    }
}
