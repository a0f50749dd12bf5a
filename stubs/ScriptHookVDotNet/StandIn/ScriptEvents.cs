// Stand-in for the game's scripting API (not the real library): how a host raises a script's
// events, as the game's script host does each frame and on each key.
using System.Windows.Forms;

namespace GTA.StandIn
{
    public static class ScriptEvents
    {
        public static void RaiseTick(Script script)
        {
            script.RaiseTick();
        }

        public static void RaiseKeyDown(Script script, KeyEventArgs e)
        {
            script.RaiseKeyDown(e);
        }

        public static void RaiseKeyUp(Script script, KeyEventArgs e)
        {
            script.RaiseKeyUp(e);
        }
    }
}
