/*
 * Enumerates custom sound cues: a shout, an arrow, six VATS sounds and three Cena variants.
 */
using GTA;

namespace Zalnovel
{
    public enum CustomSound
    {
        Shout,
        Arrow,
        VATSin,
        VATSselect,
        VATSback,
        VATSfull,
        VATSswitch,
        VATSdiff,
        Cena,
        CenaMed,
        CenaQuiet
    }
}
