/*
 * Enumerates five item classes: consumable, weapon, junk, armor and misc.
 */
using GTA;

namespace Zalnovel
{
    public enum ItemClass
    {
        Consumable,
        Weapon,
        Junk,
        Armor,
        Misc
    }
}
