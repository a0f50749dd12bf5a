/*
 * A text button for the Pipboy menus, drawn each frame through one of three Draw overloads.
 * Draw(int) highlights the button whose index matches and reads controller or keyboard confirm
 * keys. Draw() works only for keyboard and mouse, using the ClickZone for hover and left-click.
 * Draw(Size) repositions the button and marks clicks as drops. Every click records the button in
 * Core.Pipboy._lastPressedButton and then raises OnClicked with the button's own FosaClickArgs.
 */
using GTA;
using System.Drawing;
using System.Windows.Forms;
using GTA.Native;

using Font = GTA.Font;
using Control = GTA.Control;

namespace Zalnovel
{
    public class FosaGuiButton : UIElement
    {
        public event Click OnClicked;
        public event Hover OnHover;

        protected ClickZone zone;
        public ButtonMeta meta;
        protected int index;
        public UIText Text { get { return _text; } }
        protected UIText _text;
        public FosaClickArgs e;

        /// <summary>
        /// The two-argument ClickZone is horizontal, so this button's hit area is a fixed 200 by 16
        /// from its corner.
        /// </summary>
        public FosaGuiButton(Point position, ButtonMeta meta, int index, FosaClickArgs e)
        {
            this.index = index;
            this.meta = meta;
            this.e = e;
            _text = new UIText("def", position, 0.35f);
            zone = new ClickZone(position, this);
        }

        public FosaGuiButton(Point position, ButtonMeta meta, int index, Font font, FosaClickArgs e)
        {
            this.index = index;
            this.meta = meta;
            this.e = e;
            _text = new UIText("def", position, 0.35f);
            _text.Font = font;
            zone = new ClickZone(position, this);
        }

        /// <summary>
        /// Only this form passes the horizontal flag through. With false, the zone width becomes 6
        /// per caption character.
        /// </summary>
        public FosaGuiButton(Point position, ButtonMeta meta, int index, Font font, float scale, bool horizontal, FosaClickArgs e) {
            this.index = index;
            this.meta = meta;
            this.e = e;
            _text = new UIText("def", position, 0.35f);
            _text.Font = font;
            _text.Scale = scale;

            zone = new ClickZone(position, horizontal, this);
        }

        private bool firstHover;

        /// <summary>
        /// Forwards a category button's click as a hover on this button, with this button's own
        /// args.
        /// </summary>
        public void ClickFromOtherSource(object sender, FosaGuiButton button) {
            if(button.e.buttonType == ButtonType.CategoryButton && OnHover != null) {
                OnHover.Invoke(this, e);
            }
        }
        public Color Color
        {
            get { return _text.Color; }
            set { _text.Color = value; }
        }
        public bool Enabled 
        {
            get { return _text.Enabled; }
            set { _text.Enabled = value; }
        }
        /// <summary>
        /// Reads and moves the click zone's corner only; the text keeps its own position.
        /// </summary>
        public Point Position
        {
            get { return zone.TopLeft; }
            set { zone.TopLeft = value; }
        }
        public bool Selected { get; private set; }
        public bool JustSelected { get; private set; }
        public bool Hovered { get; private set; }
        public bool JustHovered { get { return firstHover; } }

        /// <summary>
        /// Selected is cleared and then set again on each call, so it is true only while the passed
        /// index equals this button's index.
        /// </summary>
        public void Draw(int index)
        {
            if (Selected)
            {
                JustSelected = false;
            }
            Selected = false;
            // Set the color, unless overridden, to the settings color.  
            _text.Color = Core.PrimaryColor;
            if (index == this.index)
            {
                _text.Color = Color.White;
                Selected = true;
                // A controller confirms with SkipCutscene; any other input confirms with
                // FrontendRb. Both are read from control group 2, and only on the frame the
                // control is released.
                if (Core.InputSource == InputSource.Controller)
                {
                    if (Game.IsControlJustReleased(2, Control.SkipCutscene) && OnClicked != null && Core.InputSource == InputSource.Controller)
                    {
                        Core.Pipboy._lastPressedButton = this;
                        OnClicked(this, e);
                    }
                }
                else
                {
                    if (Game.IsControlJustReleased(2, Control.FrontendRb) && OnClicked != null)
                    {
                        Core.Pipboy._lastPressedButton = this;
                        OnClicked(this, e);
                    }
                }
                
            }
            _text.Draw();
        }

        /// <summary>
        /// Draws nothing unless the input source is keyboard and mouse.
        /// </summary>
        public void Draw()
        {
            if (Core.InputSource == InputSource.KeyboardMouse)
            {
                // Set the color, unless overridden, to the settings color.
                _text.Color = Core.PrimaryColor;
                if (zone.InBounds())
                {
                    _text.Color = Color.White;
                    if (OnHover != null)
                    {
                        // Traced on entering the zone: on frame 1 Hovered is false, so no sound
                        // plays, Hovered becomes true and OnHover fires. On frame 2 the sound
                        // plays and firstHover turns true, which stops further OnHover calls.
                        // Leaving the zone resets both flags. None of this runs without an OnHover
                        // subscriber.
                        if (Hovered && !firstHover)
                        {
                            Audio.PlayGUISound(GUISound.HACKING_MOVE_CURSOR);
                            firstHover = true;
                        }
                        Hovered = true;
                        if (firstHover == false)
                        {
                            OnHover(this, e);
                        }

                    }
                    // A left-click counts on the frame Attack is released while the cursor is
                    // inside the zone.
                    if (Game.IsControlJustReleased(0, Control.Attack) && OnClicked != null)
                    {
                        Core.Pipboy._lastPressedButton = this;
                        OnClicked(this, e);
                    }
                } else
                {
                    Hovered = false;
                    firstHover = false;
                }
                _text.Draw();
            }
        }

        /// <summary>
        /// The button is placed at the offset's width and its height plus 30, and the zone follows
        /// it, so the hit test matches the drawn text.
        /// </summary>
        public void Draw(Size offset)
        {
            _text.Position = new Point(offset.Width, (offset.Height + 30));
            zone.TopLeft = _text.Position;
            _text.Color = Color.Black;
            if (zone.InBounds())
            {
                _text.Color = Color.White;
                if (Core.InputSource == InputSource.KeyboardMouse && Game.IsControlJustReleased(0, Control.Attack))
                {
                    // The shared args object is changed to the Drop context before handlers run,
                    // and it keeps that value afterward.
                    e.context = InventoryContext.Drop;
                    if (OnClicked != null)
                    {
                        Core.Pipboy._lastPressedButton = this;
                        OnClicked(this, e);
                    }
                }
            }
            _text.Draw();
        }
    }
}
