/*
 * Maps prop hashes to item records with flavor text. The table is filled in the static
 * initializer, so the first use of PropDatabase runs each ItemStruct constructor, which reads
 * Core.Raycaster.PropType; the raycaster must be usable by then. GetItem returns the stored record
 * or a placeholder.
 */
using System.Collections.Generic;

namespace Zalnovel
{
    public static class PropDatabase
    {
        /// <summary>
        /// Each key must equal the hash given to its ItemStruct. The collection initializer calls
        /// Add, so a repeated key throws while the type is initialized.
        /// </summary>
        public static readonly Dictionary<int, ItemStruct> GetPropFull =
            new Dictionary<int, ItemStruct>
                {
                    {
                        1948561556,
                        new ItemStruct(
                            1948561556,
                            "'BOOOOOOO!! " +
                            "SPOOKED, BITCH?  " +
                            "Out of nowhere with the item flavor text god damn.  " +
                            "Yes, this is a calculator.  No, it doesn't do anything.  Yet.  Who knows?  " +
                            "I suppose having a calculator would be easier than doing math by " +
                            "hand, thus saving a bit of time crafting.. +5 Repair?  Maybe Hacking, yes, 'RobCo Terminal Access" +
                            " + Hacking Update'.. wait, those are letters, not numbers...' - Coming in the eventual 'Crafting Update'" +
                            "\n          \nSalvagable:             \n" +
                            "Electronics      |     Plastic")
                    },
                    {
                        1,
                        new ItemStruct(
                            1,
                            "Can't be dropped (for now at least.)" +
                            "          \n" +
                            "Crafting reagent.       ")
                    }
                };

        /// <summary>
        /// An unknown hash gives a fresh record with hash 0 and placeholder text; it is built on
        /// each call, so the name lookup for hash 0 runs every time.
        /// </summary>
        public static ItemStruct GetItem(int hash)
        {
            ItemStruct fullItem;
            return GetPropFull.TryGetValue(hash, out fullItem) ?
                fullItem :
                new ItemStruct(0,
                               "< Item Flavor Text Coming Soon >\n" +
                               "     \n" +
                               " < Item Attribute Text Coming Soon >");
        }
    }
}
