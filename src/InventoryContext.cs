/*
 * Enumerates three inventory contexts: dropping, sound and switching station.
 */
using GTA;

namespace Zalnovel
{
    public enum InventoryContext
    {
        Drop,
        Sound,
        SwitchStation
    }
}
