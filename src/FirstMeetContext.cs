/*
 * Distinguishes two contexts for a first meeting: a friendly introduction or being caught
 * stealing.
 */
using GTA;

namespace Zalnovel
{
    public enum FirstMeetContext
    {
        NormalFriendlyIntroduction,
        CaughtStealing
    }
}
