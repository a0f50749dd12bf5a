/*
 * Runs the loot window for an entity. TryGetEntityInventory generates loot once per entity handle,
 * caches it in GlobalInventoryList and points _activeList at that same list object. It then fills
 * the ListMenu's rows and opens the window. RemoveItemFromEnt shrinks that list and refreshes the
 * rows, so taken items stay gone on the next visit. While the window is open, Update counts frames
 * to arm the menu and draws it, and OnKeyUp routes scroll and left/right keys into the menu.
 */
using FalloutSanAndreas;
using GTA;
using GTA.Native;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zalnovel
{
    public class CorpseLootManager : QuickUpdater
    {
        public bool Visible
        {
            get { return _visible; }
        }

        private bool _visible;

        ListMenu menu = new ListMenu("Loot");

        /// <summary>
        /// Keyed by entity handle; an entry is added only when the handle has none, so a handle
        /// keeps its first generated list.
        /// </summary>
        public Dictionary<int, List<SingleLoot>> GlobalInventoryList = new Dictionary<int, List<SingleLoot>>();
        /// <summary>
        /// The list being shown; it is the same object stored in GlobalInventoryList, so removing
        /// from it changes the cached inventory too.
        /// </summary>
        private List<SingleLoot> _activeList;

        /// <summary>
        /// Loot removal after picked up, but not sending back into the
        /// world.
        /// </summary>
        public void RemoveItemFromEnt(int handle, int hash)
        {
            // Each entry whose Hash matches loses one unit, and an entry whose count reaches zero
            // is taken out of the list.
            for (int i = 0; i < _activeList.Count; i++)
            {
                if (_activeList[i].Hash == hash)
                {
                    _activeList[i].RemoveOne();
                    if (_activeList[i].Quantity == 0)
                        _activeList.Remove(_activeList[i]);
                }
            }
            // Rebuilding the rows replaces the menu's buttons, so the taken item's count drops,
            // for example from "2 |    Name" to "1 |    Name", or its row vanishes.
            menu.GenerateNewDataButtonsVertical(ConvertLootListToItemButtons(_activeList), handle);
        }

        public void TryGetEntityInventory(Entity ent)
        {
            // First visit: loot is generated and cached before the window opens.
            if (GlobalInventoryList.ContainsKey(ent.Handle) == false)
            {
                List<SingleLoot> nextLoot;
                if (ent is Prop)
                    nextLoot = LootGenerator.GenerateNewLoot(ent, DropQuality.Poor);
                else nextLoot = LootGenerator.GenerateNewLoot(ent, DropQuality.Poor);
                GlobalInventoryList.Add(ent.Handle, nextLoot);
                _activeList = nextLoot;
                menu.GenerateNewDataButtonsVertical(ConvertLootListToItemButtons(nextLoot), ent.Handle);
                Toggle(true);
                return;
            }
            else
            {
                // Later visits reuse the cached list, so loot is not regenerated and earlier
                // takings remain.
                GlobalInventoryList.TryGetValue(ent.Handle, out _activeList);
                menu.GenerateNewDataButtonsVertical(ConvertLootListToItemButtons(_activeList), ent.Handle);
                Toggle(true);
                return;
            }
        }

        /// <summary>
        /// Each caption is the quantity, a bar and the name. A Quantity of 0, which the unseeded
        /// constructor can produce, is shown as "1 |    Name".
        /// </summary>
        private List<StatsPageItem> ConvertLootListToItemButtons(List<SingleLoot> loot)
        {
            List<StatsPageItem> items = new List<StatsPageItem>();
            foreach (SingleLoot sl in loot)
            {
                FosaClickArgs args = new FosaClickArgs(sl.Hash, 1);
                int quantity = sl.Quantity;
                if (quantity == 0)
                    quantity++;
                items.Add(new StatsPageItem(quantity.ToString() + " |    " + sl.Name, sl.Description, sl.ImagePath, args));
            }
            return items;
        }

        private int inputTick = 0;

        public CorpseLootManager()
        {
        }

        /// <summary>
        /// Hiding resets the frame counter and disarms the menu, so each new opening must wait
        /// again before clicks count. Player control is removed while the window is shown and given
        /// back when it is hidden.
        /// </summary>
        public void Toggle(bool state)
        {
            _visible = state;
            if (_visible == false)
            {
                inputTick = 0;
                menu.Ready = false;
                menu.UseKeys = false;
            }
            Game.Player.CanControlCharacter = !state;
        }

        protected override void Update(int tick)
        {
            if (_visible)
            {
                inputTick++;
                // The menu is armed on the sixth visible frame after opening, and until then
                // ReceivePipClick ignores clicks. The counter keeps rising past 6, so this fires
                // once per opening.
                if (inputTick == 6)
                    menu.Ready = true;
                menu.Update(tick);
                // The mouse cursor is shown only on frames where the window is visible.
                Function.Call(Hash._SHOW_CURSOR_THIS_FRAME);
            }
        }

        /// <summary>
        /// Scroll keys are checked before the VATS keys, so a key bound to both scrolls. Any
        /// handled key puts the menu in key mode. Left and right return early in the menu when it
        /// has no category buttons, as in this loot window.
        /// </summary>
        public void OnKeyUp(KeyEventArgs e)
        {
            if (_visible)
            {
                if (e.KeyCode == SettingsManager.InventoryScrollUp || e.KeyCode == SettingsManager.InventoryScrollDown)
                {
                    menu.UseKeys = true;
                    if (e.KeyCode == SettingsManager.InventoryScrollUp)
                        menu.InputDivvy(MenuDirection.Up);
                    else if (e.KeyCode == SettingsManager.InventoryScrollDown)
                        menu.InputDivvy(MenuDirection.Down);
                }
                else
                {
                    if (e.KeyCode == SettingsManager.VatsLeft)
                    {
                        menu.UseKeys = true;
                        menu.InputDivvy(MenuDirection.Left);
                        return;
                    }
                    if (e.KeyCode == SettingsManager.VatsRight)
                    {
                        menu.UseKeys = true;
                        menu.InputDivvy(MenuDirection.Right);
                        return;
                    }
                }
            }
        }
    }
}
