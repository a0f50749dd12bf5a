/*
 * Draws and drives a Pipboy window with a column of rows and a line of category tabs, each list
 * with its own index. InputDivvy moves an index with wraparound and then lands: a tab landing
 * rebuilds the rows from DataPageInfo and clicks the clamped row, and a row landing fills the info
 * panel. ReceivePipClick does nothing until Ready is set. With an entity handle, it takes the item
 * from Core.LootManager's cached inventory and adds it to the Pipboy. Update must run every frame,
 * and old buttons are unhooked before each rebuild.
 */
using FalloutSanAndreas;

namespace Zalnovel
{
    using GTA;
    using GTA.Math;
    using GTA.Native;

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    // a Pipboy menu of buttons arranged horizontally and vertically
    public class ListMenu
    {
        /// <summary>
        /// In keyboard and mouse mode, true draws buttons with the current index passed in and
        /// shows key prompts, and false draws them plainly with the click prompt. A controller
        /// always uses the index.
        /// </summary>
        public bool UseKeys;

        /// <summary>
        /// Field initializers have already run, so layout reads the 542 x 378 window size; the
        /// initializer's position is replaced by (445, 120).
        /// </summary>
        public ListMenu(string title)
        {
            // window
            _listMenuContainer.Position = new Point(445, 120);
            // Alpha 245 of 255 makes the window nearly opaque.
            _listMenuContainer.Color = Color.FromArgb(245, 0, 8, 0);

            // info at top right
            uiText = new UIText("", new Point(_listMenuContainer.Size.Width - 200, 0), 0.3f);

            // browser style title
            uiTextTwo = new UIText("WindowTitle", new Point(_listMenuContainer.Size.Width / 2, 5), 0.8f, Core.PrimaryColor, GTA.Font.ChaletComprimeCologne, true);

            // controls at bottom
            controlText = new UIText("", new Point(_listMenuContainer.Size.Width - 170, 65), 0.3f);

            // close prompt
            closeText = new UIText("", new Point(_listMenuContainer.Position.X, _listMenuContainer.Position.Y), 0.3f);
            // The first position is replaced at once by one derived from the window size, (251,
            // 348).
            closeText.Position = new Point(_listMenuContainer.Size.Width / 2 - 20, _listMenuContainer.Size.Height - 30);

            // Texts added here are drawn by Container.Draw together with the window.
            _listMenuContainer.Items.Add(uiText);
            _listMenuContainer.Items.Add(uiTextTwo);
            _listMenuContainer.Items.Add(controlText);
            _listMenuContainer.Items.Add(closeText);
            _listMenuContainer.Items.Add(keyIndicator);

            // This is set after adding, but the container holds the same object, so the change
            // still shows.
            keyIndicator.Position = new Point(100, _listMenuContainer.Size.Height - 50);

            // The info panel covers the right half of the window: X 445 + 271 = 716, width 271 and
            // full height 378.
            infoContainer.Position = new Point(_listMenuContainer.Position.X + _listMenuContainer.Size.Width / 2, _listMenuContainer.Position.Y);
            infoContainer.Size = new Size(_listMenuContainer.Size.Width / 2, _listMenuContainer.Size.Height);
            infoContainer.Color = Color.Transparent;

            pageName = title;
            uiTextTwo.Caption = title;
            pageDescription = "oh what wonderful day xd";
            // Integer halves of 271 give 135 + 135 = 270, with Y kept at 5; RefreshStrings moves
            // the title here.
            pageTitlePoint = new Point(infoContainer.Size.Width / 2 + infoContainer.Size.Width / 2, uiTextTwo.Position.Y);
        }

        public UIContainer Container
        {
            get
            {
                return _listMenuContainer;
            }
        }

        /// <summary>
        /// The title moves from its constructor position to pageTitlePoint on the first retitle and
        /// stays there.
        /// </summary>
        public virtual void RefreshStrings(string newString)
        {
            uiTextTwo.Position = pageTitlePoint;
            uiTextTwo.Caption = newString;
        }

        /// <summary>
        /// ReceivePipClick returns early while this is false; CorpseLootManager sets it false on
        /// hide and true on the sixth visible frame.
        /// </summary>
        public bool Ready
        {
            get
            {
                return _ready;
            }
            set
            {
                _ready = value;
            }
        }

        /// <summary>
        /// Only FosaPipButton landings do anything. A tab landing rebuilds the rows for its
        /// category and retitles the page with the category name, and a row landing shows that
        /// row's details.
        /// </summary>
        protected virtual void OnMenuIndexLanding(FosaGuiButton button)
        {
            if (button is FosaPipButton)
            {
                if (button.e.buttonType == ButtonType.CategoryButton)
                {
                    GenerateListOfVerticalButtons(button.e);
                    RefreshStrings(button.e.originCategory.ToString());
                    // The vertical index is carried over from the last category and clamped to the
                    // new list, so the landing row is the same row when it exists and the last row
                    // otherwise; an empty list has no row to land on.
                    if (_infoButtons.Count > 0) _infoButtons[GetValidIndex(_infoButtons, upDownAxisButtons)].ClickFromOtherSource(this, button);
                }
                else
                {
                    // Rows fill the info panel whether they are reached by keys, controller or,
                    // through ReceivePipHover, the mouse.
                    DisplayPipButtonInfo(button as FosaPipButton);
                }
            }
        }

        /// <summary>
        /// Hovering a button other than activeButton plays the cursor sound when the button reports
        /// JustHovered. For rows, which are all typed QuestChoice when built, hovering also fills
        /// the info panel.
        /// </summary>
        protected virtual void ReceivePipHover(object sender, FosaClickArgs e)
        {
            if (sender is FosaPipButton)
            {
                FosaPipButton selectedButton = sender as FosaPipButton;
                if (activeButton != selectedButton)
                {
                    if (selectedButton.JustHovered)
                    {
                        Audio.PlayGUISound(GUISound.HACKING_MOVE_CURSOR);
                    }

                    if (e.buttonType == ButtonType.QuestChoice)
                    {
                        DisplayPipButtonInfo(selectedButton);
                    }
                }
            }
        }

        /// <summary>
        /// Steps run in order: sender and Ready checks, removal from the entity's inventory, adding
        /// to the Pipboy with an index fix, then handling by button type.
        /// </summary>
        protected virtual void ReceivePipClick(object sender, FosaClickArgs e)
        {
            if (sender is FosaPipButton == false) { return; }
            FosaPipButton clicked = sender as FosaPipButton;

            if (_ready == false) { return; }

            // if taking item, remove from ent inventory and refresh index
            if (_activeEntHandle != 0 && e.itemhash != 0
                && Core.LootManager.GlobalInventoryList.ContainsKey(_activeEntHandle))
            {
                // RemoveItemFromEnt rebuilds this menu's rows through
                // GenerateNewDataButtonsVertical, so _infoButtons already holds the shorter list
                // when its count is read below.
                Core.LootManager.RemoveItemFromEnt(_activeEntHandle, e.itemhash);

                if (upDownAxisButtons > Core.LootManager.GlobalInventoryList.Count - 1)
                {
                    ChangeIndex(false, upDownAxisButtons);
                }
            }

            // if button has appropriate item hash, add to inventory
            if (clicked.e.itemhash != 0)
            {
                // The hash from the clicked button's own args goes into the Pipboy inventory,
                // whether or not an entity handle is set.
                Core.Pipboy.AddItem(clicked.e.itemhash);

                // If the taken row was the last one, the index now points past the end, and
                // stepping up keeps it valid. For example, with rows A, B and C and index 2,
                // taking C's only unit leaves 2 rows, so 2 >= 2 moves to index 1 and lands on B.
                if (upDownAxisButtons != 0
                    && upDownAxisButtons >= _infoButtons.Count)
                {
                    InputDivvy(MenuDirection.Up);
                }
            }

            if (e.buttonType == ButtonType.QuestChoice)
            {
                // Rows in the SwitchStation context lock the radio to the station carried in their
                // args.
                if (e.context == InventoryContext.SwitchStation)
                {
                    Core.RadioManager.ChangeLockedStation(e.radioStation);
                }
            }
            else if (e.buttonType == ButtonType.CategoryButton)
            {
                // A tab click takes the same path as a tab landing, using the click's args to pick
                // the category.
                GenerateListOfVerticalButtons(e);
                RefreshStrings(clicked.e.originCategory.ToString());
                // Same landing as when a category is reached by keys: rebuild the rows, retitle
                // the page, then pass the click on to the clamped row, if there is one.
                if (_infoButtons.Count > 0) _infoButtons[GetValidIndex(_infoButtons, upDownAxisButtons)].ClickFromOtherSource(this, clicked);
            }
        }

        // actual method of changing index
        public int ChangeIndex(bool add, int indexToChange)
        {
            int newIndex = indexToChange;
            if (add) { newIndex++; } else { newIndex--; }
            return newIndex;
        }

        // change index dependent upon index stuff such as count
        public int DecideIndex(List<FosaGuiButton> infoList, int index, bool forward)
        {
            if (infoList.Count > 0)
            {
                int infoListSize = infoList.Count;
                int tempIndex = index;
                bool indicesAreOK = false;
    
                if (forward)
                {
                    tempIndex = ChangeIndex(true, index);
                    indicesAreOK = true;
                }
                else if (forward == false)
                {
                    tempIndex = ChangeIndex(false, index);
                    indicesAreOK = true;
                }
                else
                {
                    indicesAreOK = false;
                }
    
                // adjust for max and min
                if (tempIndex > infoListSize - 1)
                {
                    if (indicesAreOK) { index = 0; }
                    else { index = infoListSize - 1; }
                }
                else if (tempIndex < 0) { index = infoListSize - 1; }
                else { index = tempIndex; }
            }

            return index;
        }

        // single point of input control
        public void InputDivvy(MenuDirection dir)
        {
            // handle input for horizontal category buttons
            if (dir == MenuDirection.Left || dir == MenuDirection.Right)
            {
                // With no category buttons (the Loot window), left and right do nothing.
                if (_infoCategoryButtons.Count <= 0) { return; }

                // Changing tab always starts the new category at its first row.
                upDownAxisButtons = 0;

                int tempLeftIndex = leftRightAxisButtons;

                if (dir == MenuDirection.Left)
                {
                    leftRightAxisButtons = DecideIndex(_infoCategoryButtons, leftRightAxisButtons, false);
                }
                else
                {
                    leftRightAxisButtons = DecideIndex(_infoCategoryButtons, leftRightAxisButtons, true);
                }

                // The click sound plays only when the index changes, so a one-tab menu wraps to
                // itself silently, yet the landing still runs and rebuilds the rows.
                if (leftRightAxisButtons != tempLeftIndex)
                {
                    Audio.PlayGUISound(GUISound.HACKING_CLICK);
                }

                OnMenuIndexLanding(_infoCategoryButtons[leftRightAxisButtons]);
            }
            // handle input for vertical buttons
            else
            {
                // Up or down with no rows does nothing.
                if (_infoButtons.Count <= 0) { return; }

                int tempUpDownIndex = upDownAxisButtons;

                if (dir == MenuDirection.Down)
                {
                    upDownAxisButtons = DecideIndex(_infoButtons, upDownAxisButtons, true);
                }
                else
                {
                    upDownAxisButtons = DecideIndex(_infoButtons, upDownAxisButtons, false);
                }

                if (upDownAxisButtons != tempUpDownIndex)
                {
                    Audio.PlayGUISound(GUISound.HACKING_CLICK);
                }

                // Landing on a row shows its details, even when the index did not move.
                OnMenuIndexLanding(_infoButtons[upDownAxisButtons]);
            }
        }

        // generates category buttons, which is in the bottom horizontal row of buttons
        public void GenerateNewCategoryHorizontalButtons(List<StatsPageItem> statsItemList)
        {
            // Old tabs are unhooked before the list is cleared, so discarded buttons no longer
            // call this menu's handlers.
            for (int i = 0; i < _infoCategoryButtons.Count; i++)
            {
                _infoCategoryButtons[i].OnClicked -= ReceivePipClick;
                _infoCategoryButtons[i].OnHover -= ReceivePipHover;
            }
            _infoCategoryButtons.Clear();

            // step through Stat pages and make labels in a handy page line
            for (int i = 0; i < statsItemList.Count; i++)
            {
                FosaClickArgs clickInfo = new FosaClickArgs();
                // The category is the tab's position, which GenerateListOfVerticalButtons records
                // when the tab is landed on or clicked.
                clickInfo.category = i;
                clickInfo.originCategory = statsItemList[i].e.originCategory;
                clickInfo.originPage = statsItemList[i].e.originPage;
                clickInfo.buttonType = ButtonType.CategoryButton;

                // Tabs sit 85 px apart, or 65 on the Data page; tab i sits gap * i right of the
                // first, at Y 378 + 90 = 468.
                int gap = 85;

                if (clickInfo.originPage == PipboyPage.Data)
                {
                    gap = 65;
                }

                // Each tab button is built with the same font and 0.5 scale, and carries its
                // clickInfo back to the handlers.
                FosaPipButton button = new FosaPipButton(
                    new Point(GTA.UI.WIDTH / 2
                    - _listMenuContainer.Size.Width / 2 + 110 + gap * i, _listMenuContainer.Size.Height + 90),
                    statsItemList[i],
                    i,
                    GTA.Font.ChaletComprimeCologne,
                    0.5f,
                    false,
                    clickInfo);

                button.Text.Caption = button.MenuItemInfo.title;
                button.OnClicked += ReceivePipClick;
                button.OnHover += ReceivePipHover;

                _infoCategoryButtons.Add(button);
            }
        }

        /// <summary>
        /// Clamps to the last index, so 5 with 3 buttons gives 2. An empty list gives -1, so every
        /// caller here checks Count before indexing.
        /// </summary>
        public int GetValidIndex(List<FosaGuiButton> buttons, int currentIndex)
        {
            if (currentIndex < buttons.Count) { return currentIndex; } else { return buttons.Count - 1; }
        }

        /// <summary>
        /// Removes the previous description lines and title from the info panel, so new details are
        /// not drawn over old ones.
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

        /// <summary>
        /// Clears the info panel and the rows, unhooking each row before the list is cleared.
        /// </summary>
        private void CleanupPage()
        {
            CleanupContainer();

            for (int i = 0; i < _infoButtons.Count; i++)
            {
                // Event Handlers
                _infoButtons[i].OnClicked -= ReceivePipClick;
                _infoButtons[i].OnHover -= ReceivePipHover;
            }

            _infoButtons.Clear();
        }

        /// <summary>
        /// Replaces the panel contents: old text out, then new description lines built from the
        /// item's info. The title is centred at X 135, half of 271, and Y 40.
        /// </summary>
        private void DisplayPipButtonInfo(FosaPipButton button)
        {
            if (activeButton == button) { return; }

            CleanupContainer();

            infoBoxDescription = MultilineStringBuilder.BigStringToMultipleUIText(infoContainer, button.MenuItemInfo.info, button.e);
            infoBoxTitle.Caption = button.MenuItemInfo.title;

            if (!infoContainer.Items.Contains(infoBoxTitle))
            {
                infoContainer.Items.Add(infoBoxTitle);
            }

            infoBoxTitle.Position = new Point(
                infoContainer.Size.Width / 2,
                40
                );
            infoBoxTitle.Centered = true;

            // The stored path is replaced even when it is empty, and an empty path still turns the
            // image on if the args ask for one.
            _pathToDisplayImage = button.MenuItemInfo.path;

            if (button.MenuItemInfo.path != string.Empty)
            {
                _pathToDisplayImage = button.MenuItemInfo.path;
                displayImage = true;
            }
            else
            {
                if (button.e.displayImage) { displayImage = true; } else { displayImage = false; }
            }
        }

        private void GenerateListOfVerticalButtons(FosaClickArgs e)
        {
            // Handle 0 marks the rows as belonging to no entity, so clicks on them skip loot
            // removal.
            _activeCategory = e.category;
            List<StatsPageItem> statsItemList = DataPageInfo.GetStatPage(e);

            GenerateNewDataButtonsVertical(statsItemList, 0);
        }

        // generates vertical buttons which tend to be the subject of a view - very versatile
        public void GenerateNewDataButtonsVertical(List<StatsPageItem> statsItemList, int handle)
        {
            // ReceivePipClick uses this handle to decide whether a click removes loot from that
            // entity; 0 means none.
            _activeEntHandle = handle;

            // Old rows are unhooked before clearing, as with the tabs.
            for (int i = 0; i < _infoButtons.Count; i++)
            {
                _infoButtons[i].OnClicked -= ReceivePipClick;
                _infoButtons[i].OnHover -= ReceivePipHover;
            }
            _infoButtons.Clear();

            // step through Stat pages and make labels in a handy line
            for (int i = 0; i < statsItemList.Count; i++)
            {
                FosaClickArgs clickInfo = statsItemList[i].e;
                // Every row is typed QuestChoice, which ReceivePipHover and ReceivePipClick use to
                // tell rows from tabs.
                clickInfo.buttonType = ButtonType.QuestChoice;

                // Only ever set to true here, never cleared, so one row asking for an image keeps
                // the flag on.
                if (clickInfo.displayImage) { displayImage = true; }

                // Row spacing is 20 px plus label size * 30 plus VerticalSpacing. For example,
                // label size 0.4 and spacing 0 put rows 32 px apart, and the defaults put them 20
                // px apart.
                int gapSize = 0;

                // manual spacing config items first, then if 0, move to default spacing
                if (clickInfo.newLabelSize != 0f)
                {
                    gapSize += (int)(clickInfo.newLabelSize * 30.0f);
                }
                
                if(clickInfo.VerticalSpacing != 0)
                {
                    gapSize += clickInfo.VerticalSpacing;
                }

                FosaPipButton button = new FosaPipButton(
                    new Point(GTA.UI.WIDTH / 2
                    - _listMenuContainer.Size.Width / 2 + 83, GTA.UI.HEIGHT / 2 - _listMenuContainer.Size.Height / 2 - 15 + (20 + gapSize) * i),
                    statsItemList[i],
                    i,
                    clickInfo);

                button.Text.Caption = button.MenuItemInfo.title;

                if (clickInfo.newLabelSize != 0f)
                {
                    // A custom label size also scales the row's text, matching the extra spacing
                    // above.
                    button.Text.Scale = clickInfo.newLabelSize;
                }

                // click event handlers
                button.OnClicked += ReceivePipClick;
                button.OnHover += ReceivePipHover;

                _infoButtons.Add(button);
            }
        }

        public void Update(int tick)
        {
            // The caption is chosen in priority order: controller prompt, key prompt in key mode,
            // then click prompt; it is set again every frame.
            if (Core.InputSource == InputSource.Controller)
            {
                keyIndicator.Caption = "(A)-Take | (B)-Back";
            }
            else if (UseKeys)
            {
                keyIndicator.Caption = pcKey;
            }
            else
            {
                keyIndicator.Caption = pcClickKey;
            }

            // controls
            if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 27)) // up
            {
                // Controls are polled from control group 2 each frame, alongside the keyboard path
                // through OnKeyUp.
                InputDivvy(MenuDirection.Up);
            }

            if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 19)) // down
            {
                InputDivvy(MenuDirection.Down);
            }

            // The window is drawn before the info panel, so its nearly opaque fill stays behind
            // the details, and the buttons are drawn after both so they show on top.
            Container.Draw();
            infoContainer.Draw();

            // Rows are drawn before tabs, each with its own list's index.
            ClickHandler(_infoButtons, upDownAxisButtons);
            ClickHandler(_infoCategoryButtons, leftRightAxisButtons);
        }

        // click handler
        // this gets run per page to ensure the right stuff gets clicked on the right page
        private void ClickHandler(List<FosaGuiButton> dataButtons, int index)
        {
            // Keyboard and mouse outside key mode draw plain buttons. Key mode and the controller
            // draw each button with the current index passed in.
            if (Core.InputSource == InputSource.KeyboardMouse)
            {
                if (UseKeys)
                {
                    for (int i = 0; i < dataButtons.Count; i++)
                    {
                        dataButtons[i].Draw(index);
                    }
                }
                else
                {
                    for (int i = 0; i < dataButtons.Count; i++)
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

        // too lazy for accessors
        protected GTA.UIText closeText;
        protected UIText uiText;

        /// <summary>
        /// Rows, indexed by upDownAxisButtons and replaced as a whole on each rebuild.
        /// </summary>
        protected List<FosaGuiButton> _infoButtons = new List<FosaGuiButton>();
        /// <summary>
        /// Tabs, indexed by leftRightAxisButtons; they stay empty unless
        /// GenerateNewCategoryHorizontalButtons is called, and then left and right do nothing.
        /// </summary>
        protected List<FosaGuiButton> _infoCategoryButtons = new List<FosaGuiButton>();

        /// <summary>
        /// The initial position is replaced in the constructor, and the 542 x 378 size drives all
        /// layout.
        /// </summary>
        protected UIContainer _listMenuContainer = new UIContainer(new Point(500, 240), new Size(542, 378), Color.White);

        protected UIText controlText;

        protected string pageName;

        protected string pageDescription;

        // browser style title
        protected UIText uiTextTwo;

        /// <summary>
        /// Not reset when rows are rebuilt, so a new row list keeps the old index until InputDivvy
        /// or a clamp corrects it.
        /// </summary>
        protected int upDownAxisButtons;

        private int inventorySize;
        private int leftRightAxisButtons;
        private Point pageTitlePoint;

        /// <summary>
        /// Default image path until a row sets one.
        /// </summary>
        private string _pathToDisplayImage = Helpers.GetPathToFosaPNG(FosaImageType.StatsPage, "statusMain.png");
        private bool displayImage;

        private FosaPipButton activeButton;

        public bool Visible;

        private int _activeCategory;

        // markup/info container
        protected UIContainer infoContainer = new UIContainer();
        private UIText[] infoBoxDescription;
        private UIText infoBoxTitle = new UIText("Test", new Point(0, 0), 0.5f, Core.PrimaryColor, GTA.Font.ChaletComprimeCologne, true);
        private StatsPageItem statsPageItem = new StatsPageItem("Title", "Info", Helpers.GetPathToFosaPNG(FosaImageType.PipboyArtwork, "perception.png"), new FosaClickArgs());

        private Point buttonRowLoc;

        /// <summary>
        /// Its starting caption is replaced on the first Update.
        /// </summary>
        private UIText keyIndicator = new UIText("Click to drop", Point.Empty, 0.4f, Color.Gold);
        /// <summary>
        /// Built once when the menu is created, so a later change to SettingsManager.InteractKey
        /// does not update the Exit label; Take is always labelled with E.
        /// </summary>
        private string pcKey = KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Take", StringColor.Yellow, Keys.E) + "    " + KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Exit", StringColor.Yellow, SettingsManager.InteractKey);
        private string pcClickKey = KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Take", StringColor.Yellow, "Click") + "    " + KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Exit", StringColor.Yellow, SettingsManager.InteractKey);

        // determines if menu has been populated and is ready to engage
        private bool _ready;

        /// <summary>
        /// Stays 0 until GenerateNewDataButtonsVertical is called with an entity handle.
        /// </summary>
        private int _activeEntHandle;
    }
}
