/*
 * Drives an in-game menu overlay with three pages, Stats, Items and Data, each a PipboyPageBase
 * built once in the constructor. Toggle opens the menu, freezing player control and slowing time,
 * and closes it, restoring both and remembering the page. While the menu is shown, Update reads
 * controller or mouse input to change pages, draws the background, selection highlight and cursor,
 * and then updates the current page. OnKeyUp adds keyboard navigation. The inventory lives in
 * Core.PlayerData.Items: the add, drop and remove methods change it, then Refresh rebuilds the
 * buttons of whichever page is current.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
    public class PipboyController : QuickUpdater
    {
        private PipboyPage _currentPipboyPage = PipboyPage.Data;

        public PipboyPageBase CurrentGUIPage
        {
            get
            {
                return currentPageBase;
            }
        }

        /// <summary>
        /// Page the menu reopens on. Toggle writes it when the menu closes.
        /// </summary>
        private PipboyPage desiredPage = PipboyPage.Data;
        private PipboyPageBase _pipboyItemsGUI;
        private PipboyPageBase _pipboyDataGUI;
        private PipboyPageBase _pipboyStatsGUI;
        /// <summary>
        /// The controller's own list, separate from Core.PlayerData.Items, which the inventory
        /// methods edit. Items and Amount read this list.
        /// </summary>
        protected List<SingleLoot> _items;

        public bool Visible
        {
            get
            {
                return _show;
            }
        }

        protected List<StatsPageItem> _statItems;
        protected List<StatsPageItem> _statCategories;
        protected List<StatsPageItem> _dataCategories;
        protected List<StatsPageItem> _itemCategories;
        /// <summary>
        /// True between the opening and closing calls to Toggle. Update does nothing else while it
        /// is false.
        /// </summary>
        internal bool _show;
        /// <summary>
        /// Player control state saved when the menu opens and restored when it closes.
        /// </summary>
        private bool _oldPlayerCanMove;
        private PipboyPageBase currentPageBase;

        /// <summary>
        /// Each read increments the shared counter first, so reads return 0, 1, 2 and so on from
        /// its starting value of -1.
        /// </summary>
        public static int InventoryLocId { get {
                _locIdGen++;
                return _locIdGen;
            } }

        public event PipboyEvent OnItemPickup;

        /// <summary>
        /// Tab positions in the 1280x720 space the overlay is drawn in. The selection highlight
        /// moves to one of them, and mouse clicks are tested against a 100 by 30 box from each.
        /// </summary>
        private Point statsButtonPoint = new Point(596, 570);
        private Point itemsButtonPoint = new Point(682, 570);
        private Point dataButtonPoint = new Point(768, 570);
        /// <summary>
        /// Starts on the Items tab position until SwitchPage moves it.
        /// </summary>
        private Point currentSelectedPoint = new Point(682, 570);
        private static int _locIdGen = -1;
        /// <summary>
        /// Cached by Toggle when the menu opens; Update uses it to decide whether the cursor
        /// position needs scaling.
        /// </summary>
        Size screenRes;
        Point actualCursorLoc;

        string pipboyPath = Shortcuts.AssemblyDirectory + "\\pipboy\\pipboy.png";
        Point _pipboyPoint = new Point(445, 120);
        /// <summary>
        /// Alpha 245 of 255, so the background is nearly opaque.
        /// </summary>
        Color _pipboyBackground = Color.FromArgb(245, 0, 8, 0);


        string buttonPath = Helpers.GetPathToFosaPNG(FosaImageType.Pipboy, "button_selected.png");

        /// <summary>
        /// Lets the first opening do extra setup that later openings skip.
        /// </summary>
        private bool openedBefore = false;
        private bool onPhone;

        public FosaGuiButton _lastPressedButton;

        public PipboyController()
        {
            _pipboyItemsGUI = new PipboyPageBase(this, PipboyPage.Items);
            _pipboyDataGUI = new PipboyPageBase(this, PipboyPage.Data);
            _pipboyStatsGUI = new PipboyPageBase(this, PipboyPage.Stats);

            _items = new List<SingleLoot>();
            _statItems = new List<StatsPageItem>();

            _statCategories = new List<StatsPageItem>();
            _dataCategories = new List<StatsPageItem>();
            _itemCategories = new List<StatsPageItem>();

            AddDataItem();
            AddStatsItem();
            AddItemsItem();

        }

        /// <summary>
        /// Page numbers follow the mapping noted below: 0 Stats, 1 Items, 2 Data. Any other number
        /// only moves the highlight to the Items tab and leaves the current page unchanged.
        /// </summary>
        public void SwitchPage(int page)
        {
            switch (page)
            {
                case 0:
                    currentPageBase = _pipboyStatsGUI;
                    currentPageBase.UpdatePageString("Stats");
                    currentSelectedPoint = statsButtonPoint;
                    break;
                case 1:
                    currentPageBase = _pipboyItemsGUI;
                    currentPageBase.UpdatePageString("Items");
                    currentSelectedPoint = itemsButtonPoint;
                    break;
                case 2:
                    currentPageBase = _pipboyDataGUI;
                    currentPageBase.UpdatePageString("Data");
                    currentSelectedPoint = dataButtonPoint;
                    break;
                default:
                    currentSelectedPoint = itemsButtonPoint;
                    break;
            }
        }

        public List<SingleLoot> Items
        {
            get
            {
                return _items;
            }
        }


        // 0 - Stats
        // 1 - Items
        // 2 - Data

        public PipboyPage CurrentPipboyPage
        {
            get
            {
                return _currentPipboyPage;
            }
        }

        /// <summary>
        /// Casting the enum to int relies on PipboyPage's values matching SwitchPage's cases. The
        /// recorded page, the shown page and the highlight change together, then Refresh rebuilds
        /// the buttons.
        /// </summary>
        public void ChangePipboyPage(PipboyPage page)
        {
            _currentPipboyPage = page;
            SwitchPage((int)page);
            Refresh();
        }

        /// <summary>
        /// Steps one page and wraps both ways. Left from Stats (0) gives -1, which becomes 2
        /// (Data); right from Data gives 3, which becomes 0 (Stats).
        /// </summary>
        public void ChangePipboyPage(bool left)
        {
            int newPage = (int)_currentPipboyPage;

            if (left)
            {
                newPage -= 1;
            }
            else
            {
                newPage += 1;
            }

            if (newPage < 0)
            {
                newPage = 2;
            }
            else if (newPage > 2)
            {
                newPage = 0;
            }
            _currentPipboyPage = (PipboyPage)newPage;
            SwitchPage(newPage);
            Refresh();
        }

        /// <summary>
        /// Takes one from every stack with this hash and removes a stack once its quantity reaches
        /// 0. It then rebuilds the Items page list vertically from the remaining inventory.
        /// </summary>
        public void RemoveItemFromPed(int hash)
        {
            var playerItems = Core.PlayerData.Items;


            for (int i = 0; i < playerItems.Count; i++)
            {
                if (playerItems[i].Hash == hash)
                {
                    playerItems[i].RemoveOne();
                    if (playerItems[i].Quantity == 0)
                    {
                        playerItems.Remove(playerItems[i]);
                    }
                }
            }

            _pipboyItemsGUI.GenerateNewDataButtonsVertical(ConvertLootListToItemButtons(playerItems));
        }

        /// <summary>
        /// Builds one button per stack, labelled with the quantity, a bar and then the name; a
        /// stack of 3 gives "3 |    " followed by the name. The click args carry the item hash with
        /// a 1.
        /// </summary>
        public List<StatsPageItem> ConvertLootListToItemButtons(List<SingleLoot> loot)
        {
            List<StatsPageItem> items = new List<StatsPageItem>();

            foreach (SingleLoot item in loot)
            {
                var args = new FosaClickArgs(item.Hash, 1);
                var quan = item.Quantity;

                // A quantity of 0 is still shown as 1.
                if(quan == 0)
                {
                    quan++;
                }

                var newItem = new StatsPageItem(quan.ToString() + " |    " + item.Name, item.Description, item.ImagePath, args);
                items.Add(newItem);

            }

            return items;
        }

        /// <summary>
        /// Drops one item from the first stack with this hash. A hash of 1 is ignored and skips
        /// even the Refresh.
        /// </summary>
        public void DropItem(int hash)
        {
            if(hash == 1)
            {
                return;
            }
            bool success = false;
            for (int i = 0; i < Core.PlayerData.Items.Count; i++)
            {
                if (Core.PlayerData.Items[i].Hash == hash)
                {
                    // A quantity of 1 removes the stack and a higher one is decremented. At 0 or
                    // less the stack is left alone and nothing is dropped.
                    int newQuantity = Core.PlayerData.Items[i].Quantity - 1;

                    if (newQuantity == 0)
                    {
                        success = true;
                        Core.PlayerData.Items.Remove(Core.PlayerData.Items[i]);
                        break;
                    }
                    else if (newQuantity > 0)
                    {
                        success = true;
                        Core.PlayerData.Items[i].Quantity--;
                    }
                    else
                    {
                        success = false;
                    }
                    break;
                }
            }

            if (success)
            {
                // The dropped item spawns as a prop of the same model hash, one unit in front of
                // the player. It is non-persistent, unfrozen and pushed upward with force 9, then
                // left to fall under gravity.
                var prop = World.CreateProp(hash, Game.Player.Character.GetOffsetInWorldCoords(Vector3.RelativeFront * 1.0f), true, true);
                prop.IsPersistent = false;
                prop.HasGravity = true;
                prop.FreezePosition = false;
                prop.ApplyForce(Vector3.WorldUp * 9.0F);

            }
            // Refresh runs even when nothing was dropped.
            Refresh();
        }
        public int Amount
        {
            get
            {
                return _items.Count;
            }
        }

        /// <summary>
        /// Category buttons for the Items page. Only All is tagged ButtonType.InventoryType.
        /// </summary>
        private void AddItemsItem()
        {
            var all = new FosaClickArgs(PipboyPage.Items, PipboyCategory.All);
            all.buttonType = ButtonType.InventoryType;
            _itemCategories.Add(new StatsPageItem("All", string.Empty, string.Empty, all));
            _itemCategories.Add(new StatsPageItem("Weapons", string.Empty, string.Empty, new FosaClickArgs(PipboyPage.Items, PipboyCategory.Weapons)));
            _itemCategories.Add(new StatsPageItem("Armor", string.Empty, string.Empty, new FosaClickArgs(PipboyPage.Items, PipboyCategory.Armor)));
            _itemCategories.Add(new StatsPageItem("Consumable", string.Empty, string.Empty, new FosaClickArgs(PipboyPage.Items, PipboyCategory.Consumable)));
            _itemCategories.Add(new StatsPageItem("Junk", string.Empty, string.Empty, new FosaClickArgs(PipboyPage.Items, PipboyCategory.Junk)));
        }

        /// <summary>
        /// Category buttons for the Stats page. Each carries its page and category in the click
        /// args, with "stat" as the description.
        /// </summary>
        public void AddStatsItem()
        {
            _statCategories.Add(new StatsPageItem("Status", "stat", string.Empty, new FosaClickArgs(PipboyPage.Stats, PipboyCategory.Status)));
            _statCategories.Add(new StatsPageItem("S.P.E.C.I.A.L.", "stat", string.Empty, new FosaClickArgs(PipboyPage.Stats, PipboyCategory.Special)));
            _statCategories.Add(new StatsPageItem("Skills", "stat", string.Empty, new FosaClickArgs(PipboyPage.Stats, PipboyCategory.Skills)));
            _statCategories.Add(new StatsPageItem("Perks", "stat", string.Empty, new FosaClickArgs(PipboyPage.Stats, PipboyCategory.Perks)));
            _statCategories.Add(new StatsPageItem("General", "stat", string.Empty, new FosaClickArgs(PipboyPage.Stats, PipboyCategory.General)));
            _statCategories.Add(new StatsPageItem("Reputation", "stat", string.Empty, new FosaClickArgs(PipboyPage.Stats, PipboyCategory.Reputation)));
        }
        /// <summary>
        /// Category buttons for the Data page, built the same way as the Stats categories.
        /// </summary>
        public void AddDataItem()
        {
            _dataCategories.Add(new StatsPageItem("Quests", "stat", string.Empty, new FosaClickArgs(PipboyPage.Data, PipboyCategory.Quests)));
            _dataCategories.Add(new StatsPageItem("Lore", "stat", string.Empty, new FosaClickArgs(PipboyPage.Data, PipboyCategory.Lore)));
            _dataCategories.Add(new StatsPageItem("Radio", "stat", string.Empty, new FosaClickArgs(PipboyPage.Data, PipboyCategory.Radio)));
            _dataCategories.Add(new StatsPageItem("Help", "stat", string.Empty, new FosaClickArgs(PipboyPage.Data, PipboyCategory.Help)));
        }

        /// <summary>
        /// An existing stack gains the quantity and returns without calling Refresh, so an open
        /// Items page is not rebuilt in that case. Only a new stack triggers Refresh.
        /// </summary>
        public void AddItem(int hash, int quantity)
        {
            string name = PropData.HashToName(hash);

            for (int i = 0; i < Core.PlayerData.Items.Count; i++)
            {
                if (Core.PlayerData.Items[i].Hash == hash)
                {
                    Core.PlayerData.Items[i].Quantity += quantity;
                    return;
                }
            }

            SingleLoot item = new SingleLoot(hash);
            item.Quantity = quantity;
            Core.PlayerData.Items.Add(item);
            Refresh();

        }

        /// <summary>
        /// Works the same way for a single item. A new stack keeps SingleLoot's own starting
        /// quantity.
        /// </summary>
        public void AddItem(int hash)
        {
           string name =  PropData.HashToName(hash);

            for (int i = 0; i < Core.PlayerData.Items.Count; i++)
            {
                if (Core.PlayerData.Items[i].Hash == hash)
                {
                    Core.PlayerData.Items[i].Quantity += 1;
                    return;
                }
            }

            Core.PlayerData.Items.Add(new SingleLoot(hash));
            Refresh();
        }

        /// <summary>
        /// Picks up a world prop by adding one to the matching stack or starting a new stack. It
        /// then deletes the prop from the world, raises OnItemPickup with empty args and refreshes
        /// in either case.
        /// </summary>
        public void AddItem(Prop prop)
        {

            string name = PropData.HashToName(prop.Model.Hash);

            bool worked = false;

            for (int i = 0; i < Core.PlayerData.Items.Count; i++)
            {
                if(Core.PlayerData.Items[i].Hash == prop.Model.Hash)
                {
                    Core.PlayerData.Items[i].Quantity += 1;
                    worked = true;
                    break;
                }
            }

            if (!worked)
            {
                Core.PlayerData.Items.Add(new SingleLoot(prop.Model.Hash));
            }

            prop.Delete();

            if (OnItemPickup != null)
                OnItemPickup(this, System.EventArgs.Empty);

            Refresh();

        }

        /// <summary>
        /// Asks the game for its active screen resolution through a native call that writes the
        /// width and height into output arguments.
        /// </summary>
        private Size GetScreenResolution()
        {

            var x = new OutputArgument();
            var y = new OutputArgument();
            Function.Call(Hash.GET_ACTIVE_SCREEN_RESOLUTION, x, y);
            int resX = x.GetResult<int>();
            int resY = y.GetResult<int>();

            return new Size(resX, resY);
        }




        /// <summary>
        /// Opening is refused while Core.Busy is set or the player is on the phone; closing has no
        /// such check.
        /// </summary>
        public void Toggle()
        {
            if (!_show)
            {
                if (!Core.Busy && !Shortcuts.PlayerOnPhone())
                {
                    ChangePipboyPage(desiredPage);

                    // The first opening sends two Left inputs to the current page. Later openings
                    // keep whatever selection the page had.
                    if (!openedBefore)
                    {
                        CurrentGUIPage.InputDivvy(MenuDirection.Left);
                        CurrentGUIPage.InputDivvy(MenuDirection.Left);
                        openedBefore = true;
                    }

                    // Each opening starts in mouse mode. Key navigation stays off on all three
                    // pages until controller or key input turns it back on.
                    _pipboyItemsGUI.UseKeys = false;
                    _pipboyDataGUI.UseKeys = false;
                    _pipboyStatsGUI.UseKeys = false;
                    screenRes = GetScreenResolution();


                    // Saving the current control state means closing restores what the player had,
                    // rather than forcing control on.
                    _oldPlayerCanMove = Game.Player.CanControlCharacter;
                    Game.Player.CanControlCharacter = false;
                    _show = true;

                    // Time runs at 0.2 while the menu is open and goes back to 1.0 when it closes.
                    Game.TimeScale = 0.2f;
                }
            }
            else
            {
                Game.Player.CanControlCharacter = _oldPlayerCanMove;
                Game.TimeScale = 1.0f;
                _show = false;
                // Remembering the page lets the next opening return to it.
                desiredPage = CurrentGUIPage.PageType;
            }
        }

        /// <summary>
        /// Rebuilds only the current page. The Items page gets its category buttons plus one button
        /// per inventory stack; the other two pages get only their categories.
        /// </summary>
        public void Refresh()
        {
            if (currentPageBase == _pipboyItemsGUI)
            {
                var playerItems = Core.PlayerData.Items;
                _pipboyItemsGUI.GenerateNewPipCategoryButtons(_itemCategories);
                _pipboyItemsGUI.GenerateNewStatsButtons(ConvertLootListToItemButtons(playerItems));
            }
            else if (currentPageBase == _pipboyDataGUI)
            {
                _pipboyDataGUI.GenerateNewPipCategoryButtons(_dataCategories);
            }
            else if (currentPageBase == _pipboyStatsGUI)
            {
                _pipboyStatsGUI.GenerateNewPipCategoryButtons(_statCategories);
            }
        }

        public Point PipboyPoint
        {
            get
            {
                return _pipboyPoint;
            }
        }

        public Color PipboyBackground
        {
            get
            {
                return _pipboyBackground;
            }
        }

  

        /// <summary>
        /// Uses strict bounds on a 100 by 30 box from the label's top-left corner. For the Stats
        /// tab at (596, 570), X must be 597 to 695 and Y 571 to 599.
        /// </summary>
        private bool IsClickInBoundsOfLabel(Point cursor, Point label)
        {
            if (cursor.X > label.X && cursor.Y > label.Y && cursor.X < label.X + 100 && cursor.Y < label.Y + 30)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs every tick, but only handles input, draws the overlay and updates a page while the
        /// menu is shown.
        /// </summary>
        protected override void Update(int tick)
        {
            // Read every tick so that phone use can close an open menu at the end of this update.
            onPhone = Shortcuts.PlayerOnPhone();
            if (_show)
            {

                if (Core.InputSource == InputSource.KeyboardMouse)
                {

                    // Always reset
                    if (Game.IsControlJustReleased(0, GTA.Control.Attack) && CurrentGUIPage.UseKeys)
                    {
                        // A mouse click while in key mode switches every page back out of key
                        // navigation.
                        _pipboyStatsGUI.UseKeys = false;
                        _pipboyDataGUI.UseKeys = false;
                        _pipboyItemsGUI.UseKeys = false;
                    }
                }


                Point actualCursorLoc;


                // At 1920x1080 the cursor is scaled by two thirds into the 1280x720 overlay space.
                // Division comes first, so X 1000 becomes 1000 / 3 = 333, then 666. Other
                // resolutions use the raw cursor position.
                if (screenRes.Width == 1920 && screenRes.Height == 1080)
                {
                    actualCursorLoc = new Point(System.Windows.Forms.Cursor.Position.X / 3 * 2, System.Windows.Forms.Cursor.Position.Y / 3 * 2);
                }
                else
                {
                    actualCursorLoc = System.Windows.Forms.Cursor.Position;
                }


                // In controller mode, each of four controls sends one direction to the current
                // page when released. Key mode is switched on for every page on each tick.
                if (Core.InputSource == InputSource.Controller)
                {
                    if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 0x0F))
                    {
                        CurrentGUIPage.InputDivvy(MenuDirection.Left);

                    }

                    if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 0x4A))
                    {
                        CurrentGUIPage.InputDivvy(MenuDirection.Right);
                    }

                    if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 0x1B))
                    {
                        CurrentGUIPage.InputDivvy(MenuDirection.Up);
                    }

                    if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 0x13))
                    {
                        CurrentGUIPage.InputDivvy(MenuDirection.Down);
                    }

                    _pipboyStatsGUI.UseKeys = true;
                    _pipboyDataGUI.UseKeys = true;
                    _pipboyItemsGUI.UseKeys = true;


                    // RB
                    if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 29))
                    {
                        // RB steps Data to Stats to Items and back to Data.
                        if (CurrentGUIPage == _pipboyDataGUI)
                        {
                            ChangePipboyPage(PipboyPage.Stats);
                        }
                        else if (CurrentGUIPage == _pipboyStatsGUI)
                        {
                            ChangePipboyPage(PipboyPage.Items);
                        }
                        else if (CurrentGUIPage == _pipboyItemsGUI)
                        {
                            ChangePipboyPage(PipboyPage.Data);
                        }
                    }

                    // LB
                    if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 28))
                    {
                        // LB steps the other way: Data to Items to Stats and back to Data.
                        if (CurrentGUIPage == _pipboyDataGUI)
                        {
                            ChangePipboyPage(PipboyPage.Items);
                        }
                        else if (CurrentGUIPage == _pipboyStatsGUI)
                        {
                            ChangePipboyPage(PipboyPage.Data);
                        }
                        else if (CurrentGUIPage == _pipboyItemsGUI)
                        {
                            ChangePipboyPage(PipboyPage.Stats);
                        }
                    }
                }
                else
                {
                    // In mouse mode, clicking a tab switches pages only if that tab is not already
                    // current, so clicking the open tab does nothing.
                    if (IsClickInBoundsOfLabel(actualCursorLoc, statsButtonPoint) && _currentPipboyPage != PipboyPage.Stats && Game.IsControlJustReleased(0, GTA.Control.Attack))
                    {
                        ChangePipboyPage(PipboyPage.Stats);
                    }

                    if (IsClickInBoundsOfLabel(actualCursorLoc, itemsButtonPoint) && _currentPipboyPage != PipboyPage.Items && Game.IsControlJustReleased(0, GTA.Control.Attack))
                    {
                        ChangePipboyPage(PipboyPage.Items);
                    }

                    if (IsClickInBoundsOfLabel(actualCursorLoc, dataButtonPoint) && _currentPipboyPage != PipboyPage.Data && Game.IsControlJustReleased(0, GTA.Control.Attack))
                    {
                        ChangePipboyPage(PipboyPage.Data);
                    }
                }

                // The level argument layers the draws: background 50, highlight 54, cursor 55.
                // Each draw lasts 50 ms, so the overlay stays visible only while Update keeps
                // redrawing it.
                GTA.UI.DrawTexture(pipboyPath, 0, 50, 50, Point.Empty, new Size(1280, 720));
                GTA.UI.DrawTexture(buttonPath, 0, 54, 50, currentSelectedPoint, new Size(53, 53));

                if (Core.InputSource != InputSource.Controller)
                {
                    GTA.UI.DrawTexture(Helpers.GetPathToFosaPNG(FosaImageType.Cursors, "smallblue.png"), 0, 55, 50, actualCursorLoc, new Size(30, 30));
                }

                // Only the current page is marked visible and updated here.
                if (_currentPipboyPage == PipboyPage.Items)
                {
                    _pipboyItemsGUI.Visible = true;
                    _pipboyItemsGUI.Update(tick);
                }
                else if (_currentPipboyPage == PipboyPage.Data)
                {
                    _pipboyDataGUI.Visible = true;
                    _pipboyDataGUI.Update(tick);
                }
                else if (_currentPipboyPage == PipboyPage.Stats)
                {
                    _pipboyStatsGUI.Visible = true;
                    _pipboyStatsGUI.Update(tick);
                }

                // _show is true at this point, so Toggle closes the menu and restores control and
                // time scale.
                if (onPhone)
                {
                    Toggle();
                }
            }

        }

        /// <summary>
        /// Handles key releases. The scroll keys and the left and right keys act only while the
        /// menu is shown, and they switch every page to key navigation.
        /// </summary>
        internal void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == SettingsManager.InventoryScrollUp || e.KeyCode == SettingsManager.InventoryScrollDown)
            {
                if (Visible)
                {
                    _pipboyStatsGUI.UseKeys = true;
                    _pipboyDataGUI.UseKeys = true;
                    _pipboyItemsGUI.UseKeys = true;

                    if (e.KeyCode == SettingsManager.InventoryScrollUp)
                    {
                        CurrentGUIPage.InputDivvy(MenuDirection.Up);

                    }
                    else
                    {
                        CurrentGUIPage.InputDivvy(MenuDirection.Down);

                    }
                }
            }

            // The number keys 1 to 3 pick Stats, Items or Data. They are not gated on Visible, so
            // they change the page even while the menu is hidden.
            if (e.KeyCode == Keys.D1)
            {
                ChangePipboyPage(PipboyPage.Stats);
            }
            else if (e.KeyCode == Keys.D2)
            {
                ChangePipboyPage(PipboyPage.Items);
            }
            else if (e.KeyCode == Keys.D3)
            {
                ChangePipboyPage(PipboyPage.Data);
            }

            if (e.KeyCode == SettingsManager.VatsLeft || e.KeyCode == SettingsManager.VatsRight)
            {
                if (Visible)
                {
                    if (e.KeyCode == SettingsManager.VatsLeft)
                    {
                        CurrentGUIPage.InputDivvy(MenuDirection.Left);
                    }
                    else
                    {
                        CurrentGUIPage.InputDivvy(MenuDirection.Right);
                    }
                    _pipboyStatsGUI.UseKeys = true;
                    _pipboyDataGUI.UseKeys = true;
                    _pipboyItemsGUI.UseKeys = true;
                }
            }

            // VatsPerform only switches the pages to key navigation here.
            if (e.KeyCode == SettingsManager.VatsPerform)
            {
                if (Visible)
                {
                    _pipboyStatsGUI.UseKeys = true;
                    _pipboyDataGUI.UseKeys = true;
                    _pipboyItemsGUI.UseKeys = true;
                }

            }

        }
    }



    /// <summary>
    /// Holds two independent counters that start at -1. Every read of either property increments
    /// its counter first, so the first id returned is 0.
    /// </summary>
    public static class IDAssigner
    {
        static int itemID = -1;

        static int dataID = -1;

        public static int GetNewItemID
        {
            get
            {
                itemID++;
                return itemID;
            }
        }

        public static int GetNewDataID
        {
            get
            {
                dataID++;
                return dataID;
            }
        }


    }


    /// <summary>
    /// Every button takes its id from the data counter when it is constructed.
    /// </summary>
    public class ButtonMeta
    {
        public string name = "Unlabelled Button";
        public readonly int id;

        public ButtonMeta(string name)
        {
            this.name = name;
            this.id = IDAssigner.GetNewDataID;
        }

    }

    /// <summary>
    /// ItemButton declares its own id from the item counter, which hides the base id. Each
    /// ItemButton therefore consumes one id from each counter.
    /// </summary>
    public class ItemButton : ButtonMeta
    {

        public int hash;
        public int id;

        public int Quantity;
        /// <summary>
        /// Merges into items by hash. A new hash adds this button to the list. A repeated hash
        /// bumps the existing entry's Quantity and renames it, and this instance stays out of the
        /// list.
        /// </summary>
        public ItemButton(int hash, string name, List<ItemButton> items) : base(name)
        {
            this.id = IDAssigner.GetNewItemID;
            this.hash = hash;
            this.name = name;

            bool found = false;

            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].hash == hash)
                {
                    found = true;
                    items[i].Quantity++;

                    // An entry starts at Quantity 0, so the first duplicate takes it to 1 and then
                    // 2, counting both buttons; a third gives 3. The name becomes the pickup name
                    // followed by that count.
                    if (items[i].Quantity == 1)
                    {
                        items[i].Quantity += 1;
                    }

                    items[i].name = PropData.PickupHashToName(hash) + " " + items[i].Quantity;
                    break;
                }
            }

            if (!found)
            {
                items.Add(this);
            }
        }
    }
}
