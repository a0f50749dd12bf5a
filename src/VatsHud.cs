/*
 * Draws one floating VATS limb label, shaped "Label: Odds%", at a world point projected onto the
 * screen. It sits on a translucent box that widens with the label. Set stores the world point and
 * limb index. Update renders only while the inherited _active flag is set, and Selected turns the
 * text white.
 */
using GTA.Math;
using GTA;
using System.Drawing;
using GTA.Native;

namespace Zalnovel
{
    public class VatsHUD : OverheadHUDBase
    {
        /// <summary>
        /// Stores the world anchor used by the next render, along with the limb index.
        /// </summary>
        public void Set(Vector3 loc, int limbIndex)
        {
            _loc = loc;
            this.LimbIndex = limbIndex;
        }

        public int LimbIndex = 0;


        public bool Selected = false;

        public int Odds = 50;
        public Color Color = Color.FromArgb(255, 255, 100, 100);


        public VatsHUD()
        {
        }



        protected override void Update(int tick)
        {
            if(_active)
            {
                PointRender();
            }
        }


        void PointRender()
        {
            // The result is multiplied by UI.WIDTH and UI.HEIGHT below, so it is used as a
            // fraction of the screen.
            Vector2 screenPos = WorldToScreen2D(_loc, new Vector3(.5f, .5f, .5f));
            int labelLength = Label.Length;
            UIText text = new UIText(Label + ": " + Odds + "%", new Point((int)(UI.WIDTH * screenPos.X + 90), (int)(UI.HEIGHT * screenPos.Y) + 30), .6f, Color.FromArgb(255, 100, 255, 100), GTA.Font.ChaletLondon, true);
            if (Selected)
            {
                text.Color = Color.White;
            }
            // The box grows with the label. A 4-character label starts 25 + 28 = 53 px left of the
            // text and is 140 px wide.
            UIRectangle background = new UIRectangle(new Point(text.Position.X - 25 - (labelLength * 7), text.Position.Y + 0), new Size(100 + (labelLength * 10), 45), Color.FromArgb(50, 0, 0, 0));
            // The translucent box is drawn first so it sits behind the text.
            background.Draw();


            text.Draw();
        }
    }
}
