/*
 * Builds the QuickOptions panels: a first page listing the fixed Action, Diplo and Thirds entries,
 * and a wider second page listing one entity's action, diplomacy or third strings. Each panel owns
 * 30 centred, initially transparent text slots plus a helper line of key hints picked by the
 * current input source. BuildList writes captions into the slots and CleanList hides them. Update
 * recolours the slots the current list covers and highlights the one at choiceTick in white, so a
 * list must be built before it is updated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using GTA;
using static Zalnovel.SettingsManager;
using Font = GTA.Font;

namespace Zalnovel
{
    /* 5-17: A radial menu is used to display the QuickOptions page.This class creates the radial menu that displays:
     Actions, Diplomacy, and 3rd options. These pages are static.  The actual list of options displayed is set by the
    script objects, so this class simply provides the Text for the radial page and we use the Update method to draw
    the QuickOptions.
     */
    public class RadialMenu
    {
        #region Properties + Fields
        protected FlavorComponent _flavoring; public GTA.UIContainer Container { get => _container; set { } }
        protected GTA.UIContainer _container;
        protected GTA.UIRectangle _rect;
        private GTA.UIText helper;
        public List<GTA.UIText> _texts = new List<GTA.UIText>();
        protected Point _radialPoint = new Point(UI.WIDTH / 2 - UI.WIDTH / 10, UI.HEIGHT / 2 - UI.HEIGHT / 10 + 200);
        protected SpawnPool sp = Core.Sp;
        protected GTA.UIText _dynamicGuiText = new GTA.UIText("", new Point(75, 55), 0.3f, Color.Black, Font.ChaletLondon, true);
        private string pcFirst = "1. Scroll ~y~[W]~s~\n 2. Choose by \nreleasing~y~[E]~s~";
        private string pcSecond = "Scroll ~y~[W]~s~  Confirm ~y~[E]~s~    Cancel ~y~[N]~s~";
        private string xboxFirst = "1. Scroll ~y~(DPad R)~s~\n 2. Choose ~g~(A)~s~\nCancel ~r~(B)~s~";
        private string xboxSecond = "Scroll ~y~(DPad R)~s~   Confirm~g~(A)~s~    Cancel~r~(B)~s~";
        #endregion

        /// <summary>
        /// Composes the keyboard hint from the bound scroll and choose keys, with ~y~ switching to
        /// yellow and ~s~ restoring the default; it overwrites the preset pcFirst and runs only
        /// from the constructor, so later rebinding is not reflected.
        /// </summary>
        private string BuildPcFirst()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("1. Scroll [~y~");
            builder.Append(SettingsManager.QuickOptScroll.ToString());
            builder.Append("~s~]\n 2. Choose by \nreleasing~y~[");
            builder.Append(SettingsManager.QuickOptChoose.ToString());
            builder.Append("~s~]");
            pcFirst = builder.ToString();
            return pcFirst;
        }
        /// <summary>
        /// Same as BuildPcFirst for the second page, with the cancel key added.
        /// </summary>
        private string BuildPcSecond()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("Scroll ~y~[");
            builder.Append(SettingsManager.QuickOptScroll.ToString());
            builder.Append("]~s~  Confirm ~y~[");
            builder.Append(SettingsManager.QuickOptChoose.ToString());
            builder.Append("]~s~    Cancel ~y~[");
            builder.Append(SettingsManager.QuickOptCancel.ToString());
            builder.Append("]~s~");
            pcSecond = builder.ToString();
            return pcSecond;
        }

        /// <summary>
        /// Colours the first list.Length slots in the primary colour and the one at currentTick in
        /// white, leaving captions untouched; list must not be longer than the 30 slots. With
        /// firstPageContents and tick 2, slot 2 (Diplo) turns white.
        /// </summary>
        public void VisualList(string[] list, int currentTick, bool pageTwo)
        {
            for (int i = 0; i < list.Length; i++)
            {
                _texts[i].Color = Core.PrimaryColor;
                if (i == currentTick) _texts[i].Color = Color.White;
            }
        }
        /// <summary>
        /// Slot 0 is blank, so choiceTick values 1 to 3 select Action, Diplo and Thirds.
        /// </summary>
        private string[] firstPageContents = new string[] { "", "Action", "Diplo", "Thirds" };

        public RadialMenu(Point loc, bool pageTwo)
        {
            BuildPcFirst();
            BuildPcSecond();
            _container = new GTA.UIContainer(new Point(500, 240), new Size(200, 200), Color.White);
            _rect = new GTA.UIRectangle(new Point(0, 0), new Size(200, 30), Color.FromArgb(25, 26, 188, 156));
            _dynamicGuiText = new GTA.UIText("", new Point(75, 55), 0.3f, Color.White, Font.ChaletLondon, true);
            _container.Items.Add(_rect);
            _container.Items.Add(_dynamicGuiText);
            if (pageTwo == false)
            {
                // The panel is placed at _radialPoint rather than loc; callers move it through
                // Container.Position.
                _container = new GTA.UIContainer(_radialPoint, new Size(100, 100), Color.FromArgb(155, 0, 0, 0));
            }
            else
            {
                _container = new GTA.UIContainer(_radialPoint, new Size(200, 100), Color.FromArgb(155, 0, 0, 0));
            }
            // Thirty slots per panel; page-one rows start 10 pixels above the top (slot 1 at y 5,
            // slot 3 at 35), while page-two rows start at 0 in smaller text.
            for (int i = 0; i < 30; i++)
            {
                GTA.UIText slot;
                if (pageTwo == false)
                {
                    slot = new GTA.UIText("", new Point(_container.Size.Width / 2, 15 * i - 10), 0.3f, Color.Transparent, Font.ChaletLondon, true);
                }
                else { slot = new GTA.UIText("", new Point(_container.Size.Width / 2, 15 * i), 0.26f, Color.Transparent, Font.ChaletLondon, true); }
                _texts.Add(slot);
                _container.Items.Add(slot);
            }
            if (pageTwo == false)
            {
                // The helper line sits 40 pixels above the bottom of the 100-pixel panel on page
                // one, and 16 on page two.
                helper = new GTA.UIText("", new Point(_container.Size.Width / 2, _container.Size.Height - 40), 0.24f, Color.LightGoldenrodYellow, Font.ChaletLondon, true);
                if(Core.InputSource == InputSource.KeyboardMouse) helper.Caption = pcFirst;
                else helper.Caption = xboxFirst;
            }
            else
            {
                helper = new GTA.UIText("", new Point(_container.Size.Width / 2, _container.Size.Height - 16), 0.23f, Color.LightGoldenrodYellow, Font.ChaletLondon, true);
                if (Core.InputSource == InputSource.KeyboardMouse) helper.Caption = pcSecond;
                else helper.Caption = xboxSecond;
            }
            _container.Items.Add(helper);
        }
        /// <summary>
        /// The first page copies every caption, nulls included; the second page gives null entries
        /// a placeholder caption and a transparent colour.
        /// </summary>
        public void BuildList(bool firstPage, string[] list)
        {
            if (firstPage == true)
            {
                for (int i = 0; i < list.Length; i++)
                {
                    _texts[i].Caption = list[i];
                }
            }
            else
            {
                for (int i = 0; i < list.Length; i++)
                {
                    if (list[i] != null) _texts[i].Caption = list[i];
                    else
                    {
                        _texts[i].Caption = "a";
                        _texts[i].Color = Color.Transparent;
                    }
                }
            }

        }
        /// <summary>
        /// Hides all 30 slots but keeps their captions, so a shorter list built afterwards leaves
        /// the old captions hidden in the slots it does not reach.
        /// </summary>
        public void CleanList()
        {
            for (int i = 0; i < _texts.Count; i++)
            {
                _texts[i].Color = Color.Transparent;
            }
        }

        /// <summary>
        /// The helper caption is reset on every call so it follows a switch between keyboard and
        /// controller. On the first page only firstPageContents is highlighted and ent is not read;
        /// otherwise ent supplies the list matching radSwitch and must not be null.
        /// </summary>
        public void Update(bool firstPage, int choiceTick, EntityBase ent, string[] firstStrings, RadialSwitch radSwitch)
        {
            if (firstPage == true)
            {
                if(Core.InputSource == InputSource.KeyboardMouse) helper.Caption = pcFirst; else helper.Caption = xboxFirst;
                VisualList(firstPageContents, choiceTick, firstPage);
                return;
            }
            if(Core.InputSource == InputSource.KeyboardMouse) helper.Caption = pcSecond; else helper.Caption = xboxSecond;
            string[] nestedList;
            switch (radSwitch)
            {
                case RadialSwitch.Actions: nestedList = ent.ActionStrings; break;
                case RadialSwitch.Diplomacy: nestedList = ent.DipStrings; break;
                case RadialSwitch.Third: nestedList = ent.ThirdStrings; break;
                // Any other switch value yields a one-entry list, so only slot 0 is recoloured.
                default: nestedList = new string[] { "ERROR" }; break;
            }
            VisualList(nestedList, choiceTick, firstPage);
        }
    }
}
