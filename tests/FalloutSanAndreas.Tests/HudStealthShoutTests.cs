/*
 * Drives the host through Session with typed commands and checks its printed text for the HUD
 * bars, the sneaking indicator, an enemy's search for the player, and the shout. Each test passes
 * a command list to Session.Run or RunWithSettings and reads the printed blocks with
 * Session.After. After returns the block following the last use of a command, so a test that needs
 * an earlier screen first cuts the output at a later command, such as the player move or the
 * second LCtrl. Count tallies texture paths to measure bar lengths.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace FalloutSanAndreas.Tests
{
    public class HudStealthShoutTests
    {
        /// <summary>
        /// Escaping makes the dots and slashes in a texture path match literally. The result is the
        /// number of non-overlapping occurrences, for example 33 for a full green bar.
        /// </summary>
        static int Count(string text, string pattern)
        {
            return Regex.Matches(text, Regex.Escape(pattern)).Count;
        }

        [Fact]
        public void HudDrawsHealthApAmmoAndTheAimedPedsBar()
        {
            // The ped spawns at (0, 3, 0). The first screen is printed before 'player 0 0 0 180'
            // turns the player at the origin to heading 180, and the second after it. The second
            // screen must have no red target bar.
            string output = Session.Run("tick", "ped Prisoner01SMY 0 3 0", "tick 3", "screen", "player 0 0 0 180", "tick", "screen");
            // Cutting at the player command makes After find the last screen printed before the
            // turn, because After searches from the end.
            string aimed = Session.After(output.Substring(0, output.IndexOf("\n> player ")), "screen");
            // A full player (health 100 through the v2 API) fills 33 blips in each bar.
            Assert.Equal(33, Count(aimed, "greenblip/greenblip.png"));
            Assert.Equal(33, Count(aimed, "greenblip/apblip.png"));
            Assert.Contains("12 / 108", aimed);
            Assert.Contains("redblip/healthbarred.png", aimed);
            Assert.Equal(25, Count(aimed, "redblip/redblip.png"));
            // With no cut, After returns the final screen, the one after the turn.
            string away = Session.After(output, "screen");
            Assert.Contains("greenblip/healthbar_blank.png", away);
            Assert.DoesNotContain("redblip", away);
        }

        [Fact]
        public void ApBarShrinksWithThePlayersHealth()
        {
            // The cop that saw the theft fights the player down to health 30: 10 blips in each bar.
            string output = Session.Run("tick", "ped 1581098148 0 -10 0", "prop 1085274000 0 3 0", "tick 3", "key Z", "tick 200", "screen");
            string screen = Session.After(output, "screen");
            Assert.Equal(10, Count(screen, "greenblip/greenblip.png"));
            Assert.Equal(10, Count(screen, "greenblip/apblip.png"));
        }

        [Fact]
        public void HudSettingsColourTheBarsAndHideApAndTargetBars()
        {
            // RunWithSettings rewrites these keys in a temporary copy of fosa.ini. Colour 1 is
            // expected to swap the greenblip paths for orangeblip ones.
            string output = Session.RunWithSettings(new[] { "HUD.falloutHealthHUDColor=1", "HUD.showApArmorBar=false", "HUD.showTargetHealthHUD=false" },
                "tick", "ped Prisoner01SMY 0 3 0", "tick 3", "screen");
            string screen = Session.After(output, "screen");
            Assert.Contains("orangeblip/healthbar_blank.png", screen);
            Assert.Equal(33, Count(screen, "orangeblip/orangeblip.png"));
            // Even with a ped 3 units ahead, no apbar.png and no redblip texture may be drawn once
            // both bars are switched off.
            Assert.DoesNotContain("apbar.png", screen);
            Assert.DoesNotContain("redblip", screen);
        }

        [Fact]
        public void SneakingBoxShowsHiddenThenDetectedOnTheSameFrame()
        {
            // Three screens are printed: one at the start, one after the player is moved to (0, 5,
            // 0) at heading 180, and one after the second LCtrl. The expected states are HIDDEN,
            // DETECTED and then neither, so the second LCtrl ends sneaking.
            string output = Session.Run("tick", "key LCtrl", "ped Prisoner01SMY 0 3 0", "tick", "screen",
                "player 0 5 0 180", "tick", "screen", "key LCtrl", "tick", "screen");
            // turned marks where the player move begins and stood marks where the second LCtrl
            // begins (LastIndexOf). Each is the end of a slice that picks out one earlier screen.
            int turned = output.IndexOf("\n> player ");
            int stood = output.LastIndexOf("> key LCtrl");
            Assert.Contains("[HIDDEN]", Session.After(output.Substring(0, turned), "screen"));
            Assert.Contains("[DETECTED]", Session.After(output.Substring(0, stood), "screen"));
            Assert.DoesNotContain("[HIDDEN]", Session.After(output, "screen"));
            Assert.DoesNotContain("[DETECTED]", Session.After(output, "screen"));
        }

        [Fact]
        public void SneakingBoxShowsDangerWhileAFightingCopSeesThePlayerAndCautionWhenItDoesNot()
        {
            // This uses the same setup as the AP-bar test, in which the ped at (0, -10, 0) fights
            // the player. Moving the player to (0, -80, 0) is expected to change DANGER into
            // CAUTION.
            string output = Session.Run("tick", "ped 1581098148 0 -10 0", "prop 1085274000 0 3 0", "tick 3", "key Z",
                "key LCtrl", "tick", "screen", "player 0 -80 0 0", "tick", "screen");
            // The exact string also pins the look: DANGER is drawn in opaque red at scale 0.5,
            // centred.
            Assert.Contains("argb(255,255,0,0) scale 0.5 centered: [DANGER]", Session.After(output.Substring(0, output.IndexOf("\n> player ")), "screen"));
            Assert.Contains("[CAUTION]", Session.After(output, "screen"));
        }

        [Fact]
        public void DangerStaysWhenAFartherBystanderAlsoSeesThePlayer()
        {
            // The bystander at (10, -15, 0) is about 18 units from the player, since the square
            // root of 100 + 225 is about 18.03. The fighting ped is 10 units away. DANGER must
            // still show.
            string output = Session.Run("tick", "ped 1581098148 0 -10 0", "prop 1085274000 0 3 0", "tick 3", "key Z",
                "ped Prisoner01SMY 10 -15 0", "key LCtrl", "tick", "screen");
            Assert.Contains("[DANGER]", Session.After(output, "screen"));
        }

        [Fact]
        public void EnemyThatSawTheSneakingPlayerGoesWhereItLastSawHim()
        {
            // Holding R through the first tick turns on debug mode, and G spawns peds. The
            // dialogue click at y 938 must move ped#2 from gtafoAmbients to gtafoEnemies. The
            // player then sneaks, moves to (0, -100, 0) and waits 8 ticks.
            string output = Session.Run("down R", "tick", "up R", "tick", "key G", "tick", "key Z", "tick",
                "mouse 600 938", "tick", "click", "key LCtrl", "tick", "player 0 -100 0 0", "tick 8", "world");
            Assert.Contains("ped#2 Prisoner01SMY: gtafoAmbients -> gtafoEnemies", output);
            // Only the text printed after the move is searched for the curse.
            string after = output.Substring(output.IndexOf("\n> player "));
            Assert.Contains("speech ped#2 Prisoner01SMY: GENERIC_CURSE_HIGH", after);
            // GoTo (0, 0, 0) is where the player stood before the move, not his new spot at (0,
            // -100, 0).
            Assert.Matches(@"ped#2 Prisoner01SMY .* group gtafoEnemies task GoTo \(0, 0, 0\)", Session.After(output, "world"));
        }

        [Fact]
        public void ShoutPushesNearbyPedsAndVehiclesAndLeavesThePlayerUnhurt()
        {
            // The ped and the Crusader are 5 units from the player, and the second ped is 30 units
            // away. Only the near two are expected to be pushed by X.
            string output = Session.Run("tick", "ped Prisoner01SMY 0 5 0", "vehicle Crusader 5 0 0", "ped Prisoner01SMY 0 30 0",
                "tick", "key X", "tick", "world");
            Assert.Contains("camera shake RoadVibration", output);
            Assert.Contains("explosion Truck at (0, 0, 0)", output);
            // The script must not report that it stopped.
            Assert.DoesNotContain("Zalnovel.Init stopped", output);
            string world = Session.After(output, "world");
            // The explosion is placed at the player's own spot, yet the player must keep health
            // 100/100.
            Assert.Contains("player#1 Player at (0, 0, 0) heading 0 health 100/100 group Player task none weapon Pistol 12/120\n", world);
            // Only the exact spawn positions are ruled out, so any displacement passes.
            Assert.DoesNotContain("ped#2 Prisoner01SMY at (0, 5, 0)", world);
            Assert.DoesNotContain("vehicle#3 Crusader at (5, 0, 0)", world);
            Assert.Contains("ped#4 Prisoner01SMY at (0, 30, 0) heading 0 health 100/100", world);
        }

        [Fact]
        public void LeftAltShoutsOnATapNotAHoldAndPlaysTheFrontendSoundWithoutCustomAudio()
        {
            // A 10-tick hold of LAlt must not shout, but the following tap must shout once. With
            // custom audio off, the sound is the frontend HACKING_SUCCESS.
            string output = Session.RunWithSettings(new[] { "Audio.useCustomAudio=false" },
                "tick", "hold LAlt 10", "tick", "key LAlt", "tick");
            Assert.Equal(1, Count(output, "explosion Truck"));
            Assert.Equal(1, Count(output, "sound: HACKING_SUCCESS"));
            // The only explosion must come after the tap, not during the hold.
            Assert.Contains("explosion Truck", Session.After(output, "key LAlt"));
        }
    }
}
