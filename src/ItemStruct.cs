/*
 * Holds an item's hash and description, with its name looked up by hash in PropData for the
 * raycaster's current prop type.
 */
namespace Zalnovel
{
    public struct ItemStruct
    {
        public readonly int Hash;
        public readonly string Name;
        public readonly string Description;

        public ItemStruct(int hash, string description)
        {
            PropData.GetDictionary(Core.Raycaster.PropType).TryGetValue(hash, out Name);
            Hash = hash;
            Description = description;
        }
    }
}
