/*
 * Describes an item by a read-only hash, its item type and a weight.
 */
namespace Zalnovel
{
    public struct Item
    {
        public readonly int Hash;
        public ItemType ItemType;
        public int Weight;
    }
}
