/*
 * Builds the item lists that entities hold when looted. LootGenerator draws zero to five picks
 * from PropData's whitelisted carriable pickups with a Random seeded by the entity handle, and
 * merges repeat picks into one SingleLoot whose Quantity rises. SingleLoot holds one item's hash,
 * name, description and count, filled from PropDatabase and PropData. RemoveOne lowers the count
 * without going below zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalnovel
{
    public static class LootGenerator
    {
        private static int[] carriables;

        public static List<SingleLoot> GenerateNewLoot(GTA.Entity ent, DropQuality quality)
        {
            // The key array is rebuilt on every call, so it follows the whitelist's current
            // contents in the dictionary's key order.
            carriables = new int[PropData.WhitelistedCarriableLoot.Count];
            for (int i = 0; i < PropData.WhitelistedCarriableLoot.Count; i++)
                carriables[i] = PropData.WhitelistedCarriableLoot.Keys.ElementAt(i);

            List<SingleLoot> loot = new List<SingleLoot>();
            // Seeding with the handle makes the count and the picks repeat for the same handle and
            // whitelist, so two calls for one entity give equal lists.
            Random r = new Random(ent.Handle);
            int lootCount = r.Next(0, 6);
            for (int i = 0; i < lootCount; i++)
            {
                int hash = carriables[r.Next(0, carriables.Length)];
                // A repeat hash only raises the existing entry's Quantity, so three draws of one
                // hash give one entry with Quantity 3.
                if (AttemptAdd(loot, hash))
                    loot.Add(new SingleLoot(hash));
            }
            return loot;
        }

        //if you can find in list:
        //increment quantity
        //and return false!
        private static bool AttemptAdd(List<SingleLoot> loot, int hash)
        {
            for (int i = 0; i < loot.Count; i++)
            {
                if (loot[i].Hash == hash)
                {
                    ++loot[i].Quantity;
                    return false;
                }
            }
            return true;
        }

        public static List<SingleLoot> GenerateNewLoot(GTA.Entity ent)
        {
            List<SingleLoot> loot = new List<SingleLoot>();
            Random r = new Random(ent.Handle);
            // r2 mixes in the clock's millisecond, so quantities change between calls while the
            // count drawn from r stays tied to the handle. Each quantity from r2.Next(0, 4) is 0
            // to 3, so an entry can start at 0.
            Random r2 = new Random(ent.Handle + DateTime.Now.Millisecond);
            int lootCount = r.Next(0, 6);
            for (int i = 0; i < lootCount; i++)
                loot.Add(new SingleLoot(r2.Next(0, 4), i));
            return loot;
        }
    }

    public class SingleLoot
    {
        public readonly string Name;
        public int Hash;
        public int Quantity;
        public string Description = "e";
        public string ImagePath = "";

        public SingleLoot(int hash)
        {
            ItemStruct item = PropDatabase.GetItem(hash);
            Name = PropData.PickupHashToName(hash);
            Hash = hash;
            Quantity = 1;
            Description = item.Description;
        }

        /// <summary>
        /// Picks any key of the pickup dictionary.
        /// </summary>
        public SingleLoot(int quantity, int seed)
        {
            // The seed plus the current millisecond picks an index into the pickup dictionary's
            // keys, so the same seed in the same millisecond picks the same key.
            Random random = new Random(seed + DateTime.Now.Millisecond);
            int hash = PropData.GetDictionary(PropType.Pickup).Keys.ElementAt(random.Next(0, PropData.GetDictionary(PropType.Pickup).Count));
            ItemStruct item = PropDatabase.GetItem(hash);
            Name = PropData.PickupHashToName(hash);
            Hash = hash;
            Quantity = quantity;
            Description = item.Description;
        }

        /// <summary>
        /// Quantity 3 becomes 2, 1 becomes 0, and 0 stays 0, so the count never goes negative.
        /// </summary>
        public void RemoveOne()
        {
            if (Quantity - 1 > 0)
                --Quantity;
            else Quantity = 0;
        }
    }

    public class CorpseLootList
    {
        private List<StatsPageItem> itemsForDisplay = new List<StatsPageItem>();

        public void ConvertItemListForDisplay()
        {
        }
    }
}
