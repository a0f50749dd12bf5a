/*
 * Nests the two-member StatType enum, NeverChanges or Transit, inside a static class.
 */
using GTA;

namespace Zalnovel
{
    public static class Artwork
    {
        public enum StatType
        {
            NeverChanges,
            Transit
        }
    }
}
