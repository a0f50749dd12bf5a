/*
 * Supplies fixed help text. Help switches on a HelpContentInfo value and returns one string for
 * each value. Each call builds a fresh StringBuilder and returns from inside its case, so nothing
 * is kept between calls.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FalloutSanAndreas;
using GTA;
using GTA.Native;
using GTA.Math;

namespace Zalnovel
{
    public static class HelpStringLibrary
    {
        /// <summary>
        /// WhatsNew is 0 and the rest follow as 1 to 4 in declaration order; the switch matches by
        /// name, so reordering changes only the numbers.
        /// </summary>
        public enum HelpContentInfo
        {
            WhatsNew = 0,
            WhatsNext,
            KnownIssues,
            SupportInfo,
            FAQ
        }

        /// <summary>
        /// Every case appends its text and returns at once, so there is no fall-through between
        /// cases.
        /// </summary>
        public static string Help(HelpContentInfo info)
        {
            StringBuilder sb = new StringBuilder();
            switch (info)
            {
                case HelpContentInfo.WhatsNew:
                    // ~b~ and ~s~ are GTA text colour codes, blue for the tag and back to the
                    // default for the rest of the line.
                    sb.Append("~b~PIPBOY~s~ The GUI is up and running, even if none of the data means anything yet (aside from items and radio).            \n");
                    sb.Append("~b~LOOT~s~ World loot containers!  Corpse looting!  Whitelist of 'can pickup' items, rest are salvagable!            \n");

                    return sb.ToString();
                 
                case HelpContentInfo.WhatsNext:
                    // One long paragraph; the newlines and padding inside it are part of the
                    // string as written.
                    sb.Append("Getting the Pipboy GUI up and running was the tedious part.  Now I can just start plugging info into it, and get to the actual fun stuff, being:\n                 \nMore dialogue options, more possible dialogue branches, more quest types, layers of randomization for each quest type so that even two of the same quest type don't feel the same, implementing the crafting system and adding in some starting recipes, Stats + S.P.E.C.I.A.L + Perks being assignable as well as having actual meaning, reputations meaning something and persisting cross session..... basically all I can say is I won't be satisfied until it FEELS like a Fallout game, and I could say anything and everything in the world here and it won't mean a damn thing until its in your hands and that you agree that yes, this is Fallout in GTAV!  Until then I'm gonna keep on keeping on.  Enjoy!");
                    return sb.ToString();

                case HelpContentInfo.SupportInfo:
                    sb.Append("Post in the GTA5Mods listing and I'll get back to you!\n                \n                 \nNOTE: FO:SA is intended as a 'total conversion' as opposed to a component, and thus, does not play too well with other mods.\n                  \n I strongly encourage you to mess around, mixing all sorts of mods with FO:SA!  However, if you are experiencing issues, and you are using other mods in tandem with FO:SA, I won't be able to diagnose or fix any mod incompatibilities, due to the sheer amount of variables involved in what could be causing two mods not to play nice together.\n                    \nIts like a tug of war being played in the dark and no clue who's playing, nor where the players are, nor how many players there are.  I keep wrestling with myself on saying this because it feels like a cheap cop-out, but then I actually try to get down to trying to help and then realize that yeah, for sanity's sake, I need to draw my personal line here.  Please understand that if this were simpler, I'd be there to help with that right away.");
                    return sb.ToString();

                case HelpContentInfo.FAQ:
                    // FAQ returns only a placeholder line.
                    sb.Append("(Coming soon)");
                    return sb.ToString();

                case HelpContentInfo.KnownIssues:
                    // The KnownIssues text states that Pipboy button cursor alignment needs a
                    // 1920x1080 resolution.
                    sb.Append("- Requires 1920x1080 for cursor alignment of buttons in Pipboy.");

                    return sb.ToString();

                // A value outside the enum returns an empty string.
                default: sb.Append(""); return sb.ToString();
            }
        }

        /// <summary>
        /// Always returns an empty string, whatever the game state.
        /// </summary>
        public static string WhatsUpWitHThis()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("");
            return sb.ToString();
        }
    }
}
