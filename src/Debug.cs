/*
 * Reports crashes to the player: every call to Exception shows a red crash subtitle. The two
 * notifications and the call to Log happen only for the first exception, because the static logged
 * flag is set afterwards and never cleared.
 */
using System;
using GTA;
using GTA.Native;

namespace Zalnovel
{
    public static class Debug
    {
        private static bool logged = false;
        public const bool DeveloperLog = false;
        private static string path = @"C:\FOSAErrors.log";
        public static void Exception(Exception e)
        {
            UI.ShowSubtitle("~r~--ERROR--~s~  FALLOUT: SAN ANDREAS HAS CRASHED!~s~");
            if (!logged)
            {
                UI.Notify("~r~FO:SA ERROR: ~s~" + e.Message);
                UI.Notify("Sorry for the inconvenience.  Post on GTAMods, describe what you were doing, and I'll get it fixed.");
                Log(e);
            }
            logged = true;
        }

        public static void Log(object message)
        {
        }

        public static void Init()
        {
        }
    }
}
