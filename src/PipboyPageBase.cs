/*
 * Base for one Pipboy page, which owns a main panel, a right-hand info panel, a vertical list of
 * item buttons and a horizontal row of category buttons. Update draws all of these only while the
 * Pipboy reports this page as current. InputDivvy moves the up/down or left/right index through
 * DecideIndex, which wraps around, and hands the landed button to OnMenuIndexLanding. A category
 * landing regenerates the item list through GeneratePipInfoButtonList and selects an item, while
 * an item landing fills the info panel through DisplayPipButtonInfo. Clicks and hovers return
 * through ReceivePipClick and ReceivePipHover, which every generated button subscribes to, and the
 * Generate methods unsubscribe old buttons before clearing their list.
 */
using GTA;
using GTA.Native;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zalnovel
{
    public class PipboyPageBase
    {
        #region Important Variables

        private int scrollOffsetY = 0;                                                 // used internally for quest scrolling
        protected PipboyController _controller;                                        // pipboy main class - used internally to find out what the current page is
        protected PipboyPage _thisPage;                                                // type of page this is
        protected UIText closeText, uiText, controlText;
        protected string pageName = null, pageDescription = null;
        protected UIText uiTextTwo;
        private int inventorySize;
        protected int upDownAxisButtons = 0;                                           // used for up and down axes
        /// <summary>
        /// Index into _infoCategoryButtons, moved by left and right input; Update passes it to
        /// ClickHandler as the category row's highlight.
        /// </summary>
        private int leftRightAxisButtons = 0;
        /// <summary>
        /// Rest position of the info panel, captured in the constructor. Update places the panel at
        /// this point plus the scroll offset, or at this point alone when scrolling is off.
        /// </summary>
        private Point defaultContainerLoc = Point.Empty;
        public bool Visible;

        public PipboyPage PageType { get { return _thisPage; } }
        public UIContainer Container { get { return _pipPageContainer; } }
        /// <summary>
        /// The starting position given here is replaced in the constructor; the 542x378 size is
        /// what the layout arithmetic below relies on.
        /// </summary>
        protected UIContainer _pipPageContainer = new UIContainer(new Point(500, 240), new Size(542, 378), Color.White);

        //we can have multiple lists of the same type of button
        protected List<FosaGuiButton> _infoButtons = new List<FosaGuiButton>();                // collection of generically used buttons
        /// <summary>
        /// Horizontal row of category buttons, rebuilt by GenerateNewPipCategoryButtons; landing on
        /// one regenerates _infoButtons.
        /// </summary>
        protected List<FosaGuiButton> _infoCategoryButtons = new List<FosaGuiButton>();

        /// <summary>
        /// Only matters for keyboard and mouse input: when false, ClickHandler draws buttons
        /// without the current index, while gamepad input always passes it.
        /// </summary>
        public bool UseKeys = true;
        /// <summary>
        /// Set from the displayed item's Scrollable flag by DisplayPipButtonInfo and DisplayManual;
        /// while true, Update moves the info panel with the scroll controls.
        /// </summary>
        private bool _scrollable = false;
        /// <summary>
        /// Description lines currently in infoContainer, set by DisplayPipButtonInfo and
        /// DisplayManual and kept so they can be removed before the next item's text is added.
        /// </summary>
        private UIText[] infoBoxDescription;
        /// <summary>
        /// Pixels added to or taken from the scroll offset per Update while a keyboard control is
        /// held; gamepad input uses three times this, so 15.
        /// </summary>
        private int scrollSpeed = 5;
        protected UIContainer infoContainer = new UIContainer();
        /// <summary>
        /// One title object reused for every item: its caption is replaced and it is re-added to
        /// infoContainer after the panel is cleared.
        /// </summary>
        private UIText infoBoxTitle = new UIText("Test", Point.Empty, 0.5f, Core.PrimaryColor, GTA.Font.ChaletComprimeCologne, true);

        private Point buttonRowLoc;
        private Point pageTitlePoint;

        /// <summary>
        /// Never read.
        /// </summary>
        private StatsPageItem statsPageItem = new StatsPageItem("Title", "Info", Helpers.GetPathToFosaPNG(FosaImageType.PipboyArtwork, "perception.png"), new FosaClickArgs());

        /// <summary>
        /// Tells Update whether to draw _pathToDisplayImage. The Generate methods only ever set it
        /// to true, while DisplayPipButtonInfo and DisplayManual can also clear it.
        /// </summary>
        private bool displayImage = false;
        private string _pathToDisplayImage = Helpers.GetPathToFosaPNG(FosaImageType.StatsPage, "statusMain.png");
        /// <summary>
        /// Category last landed on or clicked; GeneratePipInfoButtonList compares against it, and
        /// Update uses the value 0 to pick the large stats image.
        /// </summary>
        private int _activeCategory = 0;
        private FosaPipButton activeButton = null;
        #endregion

        public PipboyPageBase(PipboyController controller, PipboyPage pageType)
        {
            _thisPage = pageType;
            _controller = controller;
            // The page panel moves to (445, 120) here, and the info panel position below is
            // computed from this point.
            _pipPageContainer.Position = new Point(445, 120);
            _pipPageContainer.Color = Color.FromArgb(245, 000, 008, 000);
            uiText = new UIText("", new Point(_pipPageContainer.Size.Width - 200, 00), 0.3f);               // used throughout
            uiTextTwo = new UIText("", new Point(_pipPageContainer.Size.Width / 2, 5), 0.8f, Core.PrimaryColor, GTA.Font.ChaletComprimeCologne, true);               // used throughout
            controlText = new UIText("", new Point(_pipPageContainer.Size.Width - 170, 65), 0.3f);          // used throughout
            closeText = new UIText("", _pipPageContainer.Position, 0.3f);
            // With the 542x378 panel the close text sits at (251, 348), since 542 / 2 - 20 = 251
            // and 378 - 30 = 348.
            closeText.Position = new Point((_pipPageContainer.Size.Width / 2) - 20, _pipPageContainer.Size.Height - 30);
            //attach to containers
            _pipPageContainer.Items.Add(uiText);
            _pipPageContainer.Items.Add(uiTextTwo);
            _pipPageContainer.Items.Add(controlText);
            _pipPageContainer.Items.Add(closeText);

            // The info panel covers the right half: 445 + 542 / 2 gives (716, 120), and its size
            // is 271x378. That point is stored as the rest position used for scrolling.
            infoContainer.Position = new Point(_pipPageContainer.Position.X + _pipPageContainer.Size.Width / 2, _pipPageContainer.Position.Y);
            defaultContainerLoc = infoContainer.Position;
            infoContainer.Size = new Size(_pipPageContainer.Size.Width / 2, _pipPageContainer.Size.Height);
            infoContainer.Color = Color.Transparent;

            pageName = "stats";
            pageDescription = "oh what wonderful day xd";
            // Integer division makes each half of 271 equal 135, so the title point is (270, 5),
            // one pixel left of where uiTextTwo starts.
            pageTitlePoint = new Point(infoContainer.Size.Width / 2 + infoContainer.Size.Width / 2, uiTextTwo.Position.Y);
        }
        /// <summary>
        /// Changes page title to "newString"
        /// This is a virtual function since when we change pages
        /// we also have to override the uiTextTwo position to make room for more buttons
        /// </summary>
        /// <param name="newString"></param>
        public virtual void UpdatePageString(string newString)
        {
            pageName = newString;
            uiTextTwo.Position = pageTitlePoint;
            uiTextTwo.Caption = newString;
        }

        public void ChangePageManual(int index)
        {
        }

        /// <summary>
        /// Used internally when a button is scrolled to but not clicked
        /// </summary>
        /// <param name="button">Button that is now selected</param>
        protected virtual void OnMenuIndexLanding(FosaGuiButton button)
        {
            // Only FosaPipButton instances react to landing; any other button type is ignored.
            if (button is FosaPipButton)
            {
                // Landing on a category rebuilds the item list for it and titles the page with the
                // category name. It then simulates a click on the item at the current up/down
                // index. InputDivvy resets that index to 0 before a category landing, so the first
                // item is chosen; GetValidIndex would otherwise clamp an index beyond the new list
                // to its last item.
                if (button.e.buttonType == ButtonType.CategoryButton)
                {
                    GeneratePipInfoButtonList(button.e);
                    this.pageName = "";
                    UpdatePageString(button.e.originCategory.ToString());
                    // Skipped if the rebuilt list is empty, since GetValidIndex then
                    // returns -1.
                    if (_infoButtons.Count > 0) this._infoButtons[GetValidIndex(_infoButtons, upDownAxisButtons)].ClickFromOtherSource(this, button);
                }
                else
                {
                    // Landing on an ordinary item only refreshes the info panel; the item is not
                    // clicked.
                    DisplayPipButtonInfo(button as FosaPipButton);
                }
            }
        }


        protected virtual void ReceivePipHover(object sender, FosaClickArgs e)
        {
            // Any hover, even on the active button or from a sender that is not a pip button,
            // returns the info panel to its unscrolled position.
            scrollOffsetY = 0;
            if(sender is FosaPipButton)
            {
                FosaPipButton selectedButton = sender as FosaPipButton;
                if (selectedButton == activeButton)
                    return;
                // The cursor sound plays only when the button reports JustHovered, not on every
                // hover event it raises.
                if (selectedButton.JustHovered)
                    Audio.PlayGUISound(GUISound.HACKING_MOVE_CURSOR);
                // Hovering shows info only for QuestChoice items; hovering a category button
                // leaves the info panel unchanged.
                if(e.buttonType == ButtonType.QuestChoice)
                    DisplayPipButtonInfo(selectedButton);
            }
        }
        #region New Additons

        public void GenerateNewDataButtonsVertical(List<StatsPageItem> statsItemList)
        {
            //cleanup old data btn handlers
            for (int i = 0; i < _infoButtons.Count; i++)
            {
                // Handlers are removed before the list is cleared, so the dropped buttons no
                // longer call back into this page.
                _infoButtons[i].OnClicked -= ReceivePipClick;
                _infoButtons[i].OnHover -= ReceivePipHover;
            }
            _infoButtons.Clear();
            //create new items
            for (int i = 0; i < statsItemList.Count; i++)
            {
                // Every item becomes a QuestChoice whatever type its args held before, which is
                // the type the hover and click handlers treat as a selectable item.
                FosaClickArgs e = statsItemList[i].e;
                e.buttonType = ButtonType.QuestChoice;
                // The Generate methods only raise displayImage and never lower it, so one item
                // asking for an image keeps the flag on until the info panel is next filled.
                if (e.displayImage)
                    displayImage = true;
                // Extra row height for this item: a label scale of 0.5 adds 15 pixels, and any
                // VerticalSpacing is added on top.
                int extraSpace = 0;
                if(e.newLabelSize != 0)
                {
                    extraSpace += (int)(e.newLabelSize * 30);
                }
                if(e.VerticalSpacing != 0)
                {
                    extraSpace += e.VerticalSpacing;
                }
                // The row offset is (20 + extraSpace) * i, using this item's own extraSpace rather
                // than a running sum. With no extras the fourth item (i = 3) sits 60 pixels below
                // the first; with extraSpace 15 it sits 105 below.
                FosaPipButton btn = new FosaPipButton(
                    new Point((UI.WIDTH / 2) - (_pipPageContainer.Size.Width / 2) + 83, (UI.HEIGHT / 2) - (_pipPageContainer.Size.Height / 2) - 15 + ( 20 + extraSpace) * i),
                    statsItemList[i],
                    i,
                    e);
                // The caption comes from the item's title, and a nonzero label size also rescales
                // the text.
                btn.Text.Caption = btn.MenuItemInfo.title;
                if(e.newLabelSize != 0)
                    btn.Text.Scale = e.newLabelSize;
                btn.OnClicked += ReceivePipClick;
                btn.OnHover += ReceivePipHover;
                _infoButtons.Add(btn);
            }
        }


        protected virtual void ReceivePipClick(object sender, FosaClickArgs e)
        {
            // Branches are tried in this order: exit button, then any item with a nonzero item
            // hash, then quest choice, then category.
            if(sender is FosaPipButton)
            {
                FosaPipButton clicked = sender as FosaPipButton;
                if(clicked.e.buttonType == ButtonType.ExitButton)
                {
                    Core.Pipboy.Refresh();
                }
                else if(clicked.e.itemhash != 0)
                {
                    // The item is dropped. If the selection is not at the top and sits at or
                    // beyond the list's end, it moves one step up before the Pipboy is refreshed.
                    // For example, with three buttons and the index at 3, InputDivvy(Up) brings it
                    // to 2.
                    Core.Pipboy.DropItem(clicked.e.itemhash);
                    if (upDownAxisButtons != 0 && upDownAxisButtons >= _infoButtons.Count)
                    {
                        InputDivvy(MenuDirection.Up);
                    }
                    Core.Pipboy.Refresh();
                    // Returning here skips the title caption reset at the end of the method.
                    return;
                }
                else if(e.buttonType == ButtonType.QuestChoice)
                {
                    // Only quest choices whose context is SwitchStation act on a click, by passing
                    // their station to the radio manager; other quest choices do nothing here.
                    if(e.context == InventoryContext.SwitchStation)
                    {
                        Core.RadioManager.ChangeLockedStation(e.radioStation);
                    }
                }
                else if (e.buttonType == ButtonType.CategoryButton)
                {
                    // Same steps as a category landing in OnMenuIndexLanding, but driven by the
                    // click's own args.
                    GeneratePipInfoButtonList(e);
                    this.UpdatePageString(clicked.e.originCategory.ToString());
                    if (_infoButtons.Count > 0) this._infoButtons[GetValidIndex(_infoButtons, upDownAxisButtons)].ClickFromOtherSource(this, clicked);
                }

            }
            // Every click that does not drop an item ends by restoring the title caption from
            // pageName, including clicks from senders that are not FosaPipButton.
            uiTextTwo.Caption = pageName;
        }


        /// <summary>
        /// Returns the index moved one step up or down
        /// </summary>
        /// <param name="add"></param>
        /// <param name="indexToChange"></param>
        /// <returns></returns>
        public int ChangeIndex(bool add, int indexToChange)
        {
            int tempIndex = indexToChange;
            if(add)
                tempIndex++;
            else
                tempIndex--;
            return tempIndex;
        }
        /// <summary>
        /// Given current valid tick index state and move direction, calculate a new valid tick index state
        /// </summary>
        /// <param name="forward"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public int DecideIndex(List<FosaGuiButton> infoList, int index, bool forward)
        {
            // The index only moves when this page is the controller's current GUI page and the
            // list has items; otherwise the given index comes back unchanged.
            if (_controller.CurrentGUIPage == this && infoList.Count > 0)
            {
                int max = infoList.Count;
                int tempIndex = index;
                bool cyclable = false;

                if(forward)
                {
                    tempIndex = ChangeIndex(true, index);
                    cyclable = true;
                }
                else if( !forward)
                {
                    tempIndex = ChangeIndex(false, index);
                    cyclable = true;
                }
                else
                {
                    cyclable = false;
                }

                // Moves wrap around. With four buttons, index 3 moved forward gives 4, which
                // passes max - 1 and becomes 0; index 0 moved backward gives -1, which becomes 3.
                if (tempIndex > max - 1)
                {
                    if (cyclable)
                        index = 0;
                    else
                        index = max - 1;
                }
                else if (tempIndex < 0)
                {
                    index = max - 1;
                }
                else
                {
                    index = tempIndex;
                }
            }
            return index;
        }
        /// <summary>
        /// Simple internal method that returns the current index of a button if it's still valid
        /// </summary>
        /// <param name="buttons"></param>
        /// <param name="currentIndex"></param>
        /// <returns></returns>
        public int GetValidIndex(List<FosaGuiButton> buttons, int currentIndex)
        {
            // Clamps an index to the last valid slot. An empty list gives -1, so callers check
            // the count before indexing.
            if (currentIndex < buttons.Count)
                return currentIndex;
            else
                return buttons.Count - 1;
        }
        /// <summary>
        /// Used by WorldScreen to include scrollable items in update loop
        /// DO NOT OVERRIDE THIS!
        /// </summary>
        public bool IsScrollablePanelActive { get { return _scrollable; } set { _scrollable = value; } }
        /// <summary>
        /// Internal method, draws pip base containers if this is the active pipboy page.
        /// Base class handles fancy button things, like checkmarks, descriptions, and clickables
        /// </summary>
        /// <param name="tick"></param>
        public void Update(int tick)
        {
            // Scroll input is read only while the current item is scrollable. Keyboard uses the
            // look controls at 5 pixels per Update, and gamepad uses the secondary sniper zoom
            // controls at 15.
            if (_scrollable)
            {
                if (Core.InputSource == InputSource.KeyboardMouse)
                {
                    if (Game.IsControlPressed(0, GTA.Control.LookUp))
                    {
                        scrollOffsetY -= scrollSpeed;
                    }
                    if (Game.IsControlPressed(0, GTA.Control.LookDownOnly))
                    {
                        scrollOffsetY += scrollSpeed;
                    }
                }
                else
                {
                    if(GTA.Game.IsControlPressed(0, GTA.Control.SniperZoomOutSecondary))
                    {
                        scrollOffsetY -= scrollSpeed * 3;
                    }
                    if(GTA.Game.IsControlPressed(0, GTA.Control.SniperZoomInSecondary))
                    {
                        scrollOffsetY += scrollSpeed * 3;
                    }
                }
                // The offset stays between -400 and 0, so the panel can rise at most 400 pixels
                // and never drops below its rest position.
                if (scrollOffsetY > 0)
                    scrollOffsetY = 0;
                if (scrollOffsetY < -400)
                    scrollOffsetY = -400;
                infoContainer.Position = new Point(defaultContainerLoc.X, defaultContainerLoc.Y + scrollOffsetY);
            }
            else
                infoContainer.Position = defaultContainerLoc;

            


            // Nothing is drawn unless the Pipboy's current page is this page's type, though the
            // scroll position above is still updated.
            if (Core.Pipboy.CurrentPipboyPage == _thisPage)
            {
                // The page's nearly opaque fill is drawn first, so the info panel and image show
                // over it.
                _pipPageContainer.Draw();
                infoContainer.Draw();

                // The image is drawn only on Data and Stats pages. On Data it moves with the
                // scroll offset when scrolling is on. On Stats, category 0 gets a large 350x250
                // image at (535, 176), and other categories get 230x200 at (735, 200).
                if (displayImage)
                {
                    if(_thisPage == PipboyPage.Data)
                    {
                        int offset = 0;
                        if (_scrollable)
                            offset = scrollOffsetY;
                        UI.DrawTexture(_pathToDisplayImage, (int)RenderType.NoRenderType, 0, (int)SpriteRenderLayer.PipboyTextOver, new Point(790, 200 + offset), new Size(115, 100));
                    }
                    else if(_thisPage == PipboyPage.Stats)
                    {
                        if (_activeCategory == 0)
                        {
                            UI.DrawTexture(_pathToDisplayImage, (int)RenderType.NoRenderType, -3, (int)SpriteRenderLayer.PipboyTextOver, new Point(535, 176), new Size(350, 250));
                        }
                        else
                        {
                            UI.DrawTexture(_pathToDisplayImage, (int)RenderType.NoRenderType, 0, (int)SpriteRenderLayer.PipboyTextOver, new Point(735, 200), new Size(230, 200));
                        }
                    }
                }
                // Buttons are drawn last, with the current axis index passed as the highlight.
                ClickHandler(_infoButtons, upDownAxisButtons);
                ClickHandler(_infoCategoryButtons, leftRightAxisButtons);
            }
        }
        /// <summary>
        /// DO NOT USE THIS ROOT AS IT IS USED INTERNALLY.
        /// </summary>
        /// <param name="dir"></param>
        public void InputDivvy(MenuDirection dir)
        {
            // Left and Right move through category buttons, and every other direction moves
            // through items. Either branch returns without sound or landing when its list is
            // empty.
            if(dir == MenuDirection.Left || dir == MenuDirection.Right)
            {
                if (_infoCategoryButtons.Count == 0) return;
                // Changing category sends the item index back to 0, so the item list rebuilt by
                // the landing starts at its first entry.
                upDownAxisButtons = 0;
                if (dir == MenuDirection.Left)
                {
                    // Left steps backward and Right forward, both wrapping through DecideIndex.
                    leftRightAxisButtons = DecideIndex(_infoCategoryButtons, leftRightAxisButtons, false);
                }
                else
                {
                    leftRightAxisButtons = DecideIndex(_infoCategoryButtons, leftRightAxisButtons, true);
                }
                Audio.PlayGUISound(GUISound.HACKING_CLICK);
                
                // A page without category buttons returned above, as the up/down branch does for
                // an empty list.
                OnMenuIndexLanding(_infoCategoryButtons[leftRightAxisButtons]);
                // The scroll offset is reset after landing, so the next Update puts the info panel
                // back at its rest position.
                scrollOffsetY = 0;
            }
            else
            {
                if (_infoButtons.Count == 0) return;
                // Down steps forward; Up and every other direction besides Left and Right step
                // backward.
                if (dir == MenuDirection.Down)
                {
                    upDownAxisButtons = DecideIndex(_infoButtons, upDownAxisButtons, true);
                }
                else
                {
                    upDownAxisButtons = DecideIndex(_infoButtons, upDownAxisButtons, false);
                }
                Audio.PlayGUISound(GUISound.HACKING_CLICK);
                OnMenuIndexLanding(_infoButtons[upDownAxisButtons]);
                scrollOffsetY = 0;
            }
        }
        /// <summary>
        /// Internal method to handle drawing and cleanup of stats panel buttons. Do not call or override this.
        /// </summary>
        /// <param name="dataButtons">List of buttons</param>
        /// <param name="index">Index of current page</param>
        private void ClickHandler(List<FosaGuiButton> dataButtons, int index)
        {
            // Buttons are drawn with the highlight index in every case except keyboard and mouse
            // input with UseKeys off, where the index is left out.
            if(Core.InputSource == InputSource.KeyboardMouse)
            {
                if(UseKeys)
                {
                    for(int i = 0; i < dataButtons.Count; i++)
                    {
                        dataButtons[i].Draw(index);
                    }
                }
                else
                {
                    for(int i = 0; i < dataButtons.Count; i++)
                    {
                        dataButtons[i].Draw();
                    }
                }
            }
            else
            {
                for (int i = 0; i < dataButtons.Count; i++)
                {
                    dataButtons[i].Draw(index);
                }
            }
        }

        /// <summary>
        /// Generates buttons based on input stats page list.
        /// </summary>
        /// <param name="statsItemList">list of stats items</param>
        public void GenerateNewStatsButtons(List<StatsPageItem> statsItemList)
        {
            // Unlike GenerateNewDataButtonsVertical, this first removes the previous description
            // and title from the info panel; the button building that follows is the same.
            CleanupContainer();
            //cleanup old data btn handlers
            for(int i = 0; i < _infoButtons.Count; i++)
            {
                _infoButtons[i].OnClicked -= ReceivePipClick;
                _infoButtons[i].OnHover -= ReceivePipHover;
            }
            _infoButtons.Clear();

            //create new items
            for (int i = 0; i < statsItemList.Count; i++)
            {
                FosaClickArgs e = statsItemList[i].e;
                e.buttonType = ButtonType.QuestChoice;
                if (e.displayImage)
                    displayImage = true;
                int extraSpace = 0;
                if (e.newLabelSize != 0)
                {
                    extraSpace += (int)(e.newLabelSize * 30);
                }
                if (e.VerticalSpacing != 0)
                {
                    extraSpace += e.VerticalSpacing;
                }
                FosaPipButton btn = new FosaPipButton(
                    new Point((UI.WIDTH / 2) - (_pipPageContainer.Size.Width / 2) + 83, (UI.HEIGHT / 2) - (_pipPageContainer.Size.Height / 2) - 15 + (20 + extraSpace) * i),
                    statsItemList[i],
                    i,
                    e);
                btn.Text.Caption = btn.MenuItemInfo.title;
                if (e.newLabelSize != 0)
                    btn.Text.Scale = e.newLabelSize;
                btn.OnClicked += ReceivePipClick;
                btn.OnHover += ReceivePipHover;
                _infoButtons.Add(btn);
            }
        }
        /// <summary>
        /// Generates new top category buttons based on imput stats page list
        /// </summary>
        /// <param name="statsItemList">Input stats page list</param>
        public void GenerateNewPipCategoryButtons(List<StatsPageItem> statsItemList)
        {
            //cleanup old data btn handlers
            for (int i = 0; i < _infoCategoryButtons.Count; i++)
            {
                _infoCategoryButtons[i].OnClicked -= ReceivePipClick;
                _infoCategoryButtons[i].OnHover -= ReceivePipHover;
            }
            _infoCategoryButtons.Clear();

            //create new items
            for (int i = 0; i < statsItemList.Count; i++)
            {
                // Each category button gets fresh args that carry this page, its position i as
                // category and the source item's originCategory; the item's other args are not
                // used for the click.
                FosaClickArgs e = new FosaClickArgs(_thisPage);
                e.category = i;
                e.originCategory = statsItemList[i].e.originCategory;
                e.buttonType = ButtonType.CategoryButton;
                // Buttons are spaced 85 pixels apart, or 65 when the args' origin page is Data. On
                // a Data page the third button (i = 2) starts 110 + 130 = 240 pixels right of the
                // row's base, and every button sits at the same height, 378 + 90 = 468.
                int step = 85;
                if(e.originPage == PipboyPage.Data)
                {
                    step = 65;
                }
                FosaPipButton btn = new FosaPipButton(
                    new Point((UI.WIDTH / 2) - (_pipPageContainer.Size.Width / 2) + 110  + step * i, _pipPageContainer.Size.Height + 90),
                    statsItemList[i],
                    i,
                    GTA.Font.ChaletComprimeCologne,
                    0.5f, 
                    false,
                    e);
                btn.Text.Caption = btn.MenuItemInfo.title;
                btn.OnClicked += ReceivePipClick;
                btn.OnHover += ReceivePipHover;
                _infoCategoryButtons.Add(btn);
            }
        }

        /// <summary>
        /// Runs only when the info panel holds items, and then removes the previous description
        /// lines and the title while leaving any other items in place.
        /// </summary>
        private void CleanupContainer()
        {
            if (infoContainer.Items.Count > 0)
            {
                for (int i = 0; i < infoBoxDescription.Length; i++)
                {
                    if (infoContainer.Items.Contains(infoBoxDescription[i]))
                    {
                        infoContainer.Items.Remove(infoBoxDescription[i]);
                    }
                    if (infoContainer.Items.Contains(infoBoxTitle))
                    {
                        infoContainer.Items.Remove(infoBoxTitle);
                    }
                }
            }
        }
        private void CleanupButtons()
        {
            // Unsubscribes before clearing, as the Generate methods do, so discarded buttons stop
            // reaching this page's handlers.
            for (int i = 0; i < _infoButtons.Count; i++)
            {
                _infoButtons[i].OnClicked -= ReceivePipClick;
                _infoButtons[i].OnHover -= ReceivePipHover;
            }
            _infoButtons.Clear();
        }

        private void CleanupPage()
        {
            CleanupContainer();
            CleanupButtons();
        }
        private void DisplayPipButtonInfo(FosaPipButton button)
        {
            if (activeButton == button)
                return;
            // Old description lines and the title are removed, then every item in the panel is
            // cleared, so only the new content remains.
            if (infoContainer.Items.Count > 0)
            {
                for (int i = 0; i < infoBoxDescription.Length; i++)
                {
                    if (infoContainer.Items.Contains(infoBoxDescription[i]))
                    {
                        infoContainer.Items.Remove(infoBoxDescription[i]);
                    }
                    if(infoContainer.Items.Contains(infoBoxTitle))
                    {
                        infoContainer.Items.Remove(infoBoxTitle);
                    }
                }
                infoContainer.Items.Clear();
            }

            // The new description lines are built from the item's info text and args and kept in
            // infoBoxDescription for the next cleanup.
            infoBoxDescription = MultilineStringBuilder.BigStringToMultipleUIText(infoContainer, button.MenuItemInfo.info, button.e);

            // The scrollable flag follows each displayed item, so moving to a non-scrollable item
            // also stops Update reading scroll input.
            if(button.e.Scrollable)
            {
                _scrollable = true;
            }
            else
            {
                _scrollable = false;
            }
            infoBoxTitle.Caption = button.MenuItemInfo.title;
            if (!infoContainer.Items.Contains(infoBoxTitle))
                infoContainer.Items.Add(infoBoxTitle);
            // The title is centred at (135, 40) in the info panel, since 271 / 2 = 135.
            infoBoxTitle.Position = new Point(infoContainer.Size.Width / 2, 40);
            infoBoxTitle.Centered = true;

            // The image path is always replaced by the item's path. The flag is on if that path is
            // non-empty or the args ask for an image, and off otherwise, so an item with neither
            // hides the previous image.
            _pathToDisplayImage = button.MenuItemInfo.path;

            if (button.MenuItemInfo.path != string.Empty)
            {
                _pathToDisplayImage = button.MenuItemInfo.path;
                displayImage = true;
            }
            else if (button.e.displayImage)
            {
                displayImage = true;
            }
            else
            {
                displayImage = false;
            }
        }

        /// <summary>
        /// Public duplicate of DisplayPipButtonInfo's steps for callers outside the page; a change
        /// to one is not carried into the other.
        /// </summary>
        public void DisplayManual(FosaPipButton button)
        {
            if (activeButton == button)
                return;
            if (infoContainer.Items.Count > 0)
            {
                for (int i = 0; i < infoBoxDescription.Length; i++)
                {
                    if (infoContainer.Items.Contains(infoBoxDescription[i]))
                    {
                        infoContainer.Items.Remove(infoBoxDescription[i]);
                    }
                    if (infoContainer.Items.Contains(infoBoxTitle))
                    {
                        infoContainer.Items.Remove(infoBoxTitle);
                    }
                }
                infoContainer.Items.Clear();
            }

            infoBoxDescription = MultilineStringBuilder.BigStringToMultipleUIText(infoContainer, button.MenuItemInfo.info, button.e);

            if (button.e.Scrollable)
            {
                _scrollable = true;
            }
            else
            {
                _scrollable = false;
            }
            infoBoxTitle.Caption = button.MenuItemInfo.title;
            if (!infoContainer.Items.Contains(infoBoxTitle))
                infoContainer.Items.Add(infoBoxTitle);
            infoBoxTitle.Position = new Point(infoContainer.Size.Width / 2, 40);
            infoBoxTitle.Centered = true;

            _pathToDisplayImage = button.MenuItemInfo.path;

            if (button.MenuItemInfo.path != string.Empty)
            {
                _pathToDisplayImage = button.MenuItemInfo.path;
                displayImage = true;
            }
            else if (button.e.displayImage)
            {
                displayImage = true;
            }
            else
            {
                displayImage = false;
            }
        }
        private void GeneratePipInfoButtonList(FosaClickArgs e)
        {
            // The rebuild is skipped only when the category is the one already active and the args
            // come from a different page. Otherwise the category is stored and the item list is
            // regenerated from DataPageInfo.GetStatPage, which also clears the info panel's text.
            if(this._activeCategory == e.category && e.originPage != this._thisPage)
            {
                return;
            }

            this._activeCategory = e.category;
            GenerateNewStatsButtons(DataPageInfo.GetStatPage(e)); 
        }
        #endregion
    }

}
