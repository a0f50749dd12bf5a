/*
 * Enumerates five item types, which include Quest where ItemClass has Misc.
 */
using GTA;

namespace Zalnovel
{
    public enum ItemType
    {
        Consumable,
        Weapon,
        Armor,
        Junk,
        Quest
    }
}
