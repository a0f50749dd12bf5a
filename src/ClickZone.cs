using System;
using GTA;
using GTA.Native;

namespace Zalnovel
{
    /// <summary>
    /// Rectangle used for mouse hit tests on a menu button, given by its TopLeft corner.
    /// </summary>
    public class ClickZone
    {
        public System.Drawing.Point TopLeft;
        public System.Drawing.Point BottomRight
        {
            get
            {
                if(_horizontal)
                {
                    // Horizontal zones are a fixed 200 by 16.
                    return new System.Drawing.Point(TopLeft.X + 200, TopLeft.Y + 16);
                }
                else
                {
                    // Width scales with the caption: 10 characters gives 60.
                    return new System.Drawing.Point(TopLeft.X + (button.Text.Caption.Length * 6), TopLeft.Y + 16);
                    // this fixes odd overlapping issues in the gui by adjusting the size of the clickable
                    // area around the button's text based upon the length of the text. 
                }
            }
        }
        private bool _horizontal = true;
        private FosaGuiButton button;

        public ClickZone(System.Drawing.Point topLeft, FosaGuiButton button)
        {
            this.TopLeft = topLeft;
        }

        public ClickZone(System.Drawing.Point topLeft, bool horizontal, FosaGuiButton button)
        {
            this.button = button;
            this.TopLeft = topLeft;
            if (horizontal)
            {
                _horizontal = true;
            }
            else
            {
                // do not use!
                _horizontal = false;
            }
        }

        public bool InBounds()
        {
            // Converts the cursor to menu coordinates at two thirds, dividing first: X 901 gives
            // 300 * 2 = 600.
            System.Drawing.Point cursor = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X/3*2, System.Windows.Forms.Cursor.Position.Y/3*2);
            // All edges are inclusive.
            if (System.Math.Min(TopLeft.X, cursor.X) == TopLeft.X && System.Math.Min(TopLeft.Y, cursor.Y) == TopLeft.Y)
            {
                if (System.Math.Max(cursor.X, BottomRight.X) == BottomRight.X)
                {
                    if (System.Math.Max(cursor.Y, BottomRight.Y) == BottomRight.Y)
                    {
                        // we're in bounds
                        return true;
                    }
                }

            }
            return false;
        }
    }
}
