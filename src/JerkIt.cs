/*
 * Declares the JerkIt enum with two members, Standing and Sitting.
 */
using GTA;

namespace Zalnovel
{
    public enum JerkIt
    {
        Standing,
        Sitting
    }
}
