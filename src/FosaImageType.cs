/*
 * Enumerates twelve image kinds: three blip colours, five Pipboy images, a radio logo, a stats
 * page, Robco and cursors.
 */
using GTA;

namespace Zalnovel
{
    public enum FosaImageType
    {
        RedBlip,
        GreenBlip,
        OrangeBlip,
        Pipboy,
        PipboyArtwork,
        PipboySkills,
        PipboySpecial,
        PipboyReputation,
        RadioLogo,
        StatsPage,
        Robco,
        Cursors
    }
}
